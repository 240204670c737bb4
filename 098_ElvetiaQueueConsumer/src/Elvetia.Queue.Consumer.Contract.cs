	/*
	 * Declares the contract between a host and its queue plugins. The host gives each plugin a
	 * host reference, a connection and a user, drives it through Start, Stop and the other
	 * methods, and listens to its two events.
	 */
	namespace Elvetia.Queue.Consumer
	{
		using System;
		using System.Windows.Forms;

		public interface IPluginHost
		{
			/// <summary>
			/// Lets a plugin send text back to the host, passing itself so the host knows the
			/// source.
			/// </summary>
			void Feedback(string Feedback, IQueuePlugin Plugin);
		}

		public interface IQueuePlugin
		{
			//Plugin Properties 
			IPluginHost Host{ get; set; }
			Utility.DBConnectionParams Connection{ get; set; }
			Beans.ACNUser User{ get; set; }
			
			//Events
			event NotifyEventHandler Notify;
			event SendMessageEventHandler SendMessage;
			
			//Plugin information
			string Name{ get; }
			string Description{ get; }
			string Author{ get; }
			string Version{ get; }
			System.Windows.Forms.UserControl MainInterface{ get; }

			//Plugin methods
			void Start();
			void Stop();
			void CheckDataOnDemand();
			void EnableService(bool bEnable);
			void property_set(string name, string value);
		}

		public delegate void NotifyEventHandler(object sender, NotifyArgs na);
		public delegate void SendMessageEventHandler(object sender, SendMessageArgs na);
	}
