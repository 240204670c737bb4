// FhirManager imports its logging callbacks from Eu.Teltaza.MilleCommons.Contract; they stand in
// Eu.Teltaza.MilleCommons.Beans (065). Only those names are brought in, since that namespace also
// has a Patient of its own.
global using LogFunction = Eu.Teltaza.MilleCommons.Beans.LogFunction;
global using LogFileFunction = Eu.Teltaza.MilleCommons.Beans.LogFileFunction;
global using LogLevel = Eu.Teltaza.MilleCommons.Beans.LogLevel;
global using static Eu.Teltaza.MilleCommons.Beans.LogCommon;
