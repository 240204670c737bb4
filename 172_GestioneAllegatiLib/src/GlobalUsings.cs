// Added: ImporterLib.cs names the service proxy's types as ReferenceToAuthenticatedService.X, the
// way its own web reference was named; this alias points that name at the proxy in 093.
global using ReferenceToAuthenticatedService = SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService;
