/*
 * Defines the console entry point; Main takes its arguments and returns at once.
 */
using Newtonsoft.Json;
using RestSharp;
using System.Security.Cryptography.X509Certificates;

namespace WelvaVio
{
	class Program
	{
		static void Main(string[] args)
		{
		}
	}
}
