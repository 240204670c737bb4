using System;

namespace IO.Swagger.Client;

/// <summary>
/// Builds the exception to raise for a call, given the calling method's name and the raw RestSharp
/// response it received.
/// </summary>
public delegate Exception ExceptionFactory(string methodName, RestSharp.RestResponse response);
/// <summary>
/// Represents configuration aspects required to interact with the API endpoint.
/// </summary>
public interface IApiAccessor
{
	/// <summary>
	/// Gets or sets the configuration object
	/// </summary>
	/// <value>An instance of the Configuration</value>
	Configuration Configuration { get; set; }

	/// <summary>
	/// Gets the base path of the API client.
	/// </summary>
	/// <value>The base path</value>
	String GetBasePath();

	/// <summary>
	/// Provides a factory method hook for the creation of exceptions.
	/// </summary>
	ExceptionFactory ExceptionFactory { get; set; }
}
