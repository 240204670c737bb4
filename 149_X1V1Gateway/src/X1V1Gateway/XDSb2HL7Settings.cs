/*
 * Keeps one process-wide set of gateway settings: credentials, two addresses with ports, an SSL
 * flag, two notification limits, a plugin log level and an error message. Instance builds the
 * object on first access with double-checked locking on syncRoot, which the static constructor
 * creates before any access. The properties are plain get/set with no validation or locking.
 */
using System.Threading;
using Eu.Teltaza.X1V1Gateway;

namespace X1V1Gateway
{
	public class XDSb2HL7Settings
	{
		/// <summary>
		/// Volatile so a thread outside the lock sees the fully published instance rather than a
		/// partly built one.
		/// </summary>
		private static volatile XDSb2HL7Settings instance;

		private static object syncRoot;

		private string usernameValue;

		private string passwordValue;

		private string ipaddressValue;

		private int portValue;

		private string errMessageValue;

		private string popaddressValue;

		private int popportValue;

		private bool useSSLValue;

		private int maxnotificationsNAVValue;

		private int maxnotificationsDSUBValue;

		private LoggingLevel pluginloglevelValue;

		public string username
		{
			get
			{
				return this.usernameValue;
			}
			set
			{
				this.usernameValue = value;
			}
		}

		public string password
		{
			get
			{
				return this.passwordValue;
			}
			set
			{
				this.passwordValue = value;
			}
		}

		public string ipaddress
		{
			get
			{
				return this.ipaddressValue;
			}
			set
			{
				this.ipaddressValue = value;
			}
		}

		public int port
		{
			get
			{
				return this.portValue;
			}
			set
			{
				this.portValue = value;
			}
		}

		public string _errMessage
		{
			get
			{
				return this.errMessageValue;
			}
			set
			{
				this.errMessageValue = value;
			}
		}

		public string popaddress
		{
			get
			{
				return this.popaddressValue;
			}
			set
			{
				this.popaddressValue = value;
			}
		}

		public int popport
		{
			get
			{
				return this.popportValue;
			}
			set
			{
				this.popportValue = value;
			}
		}

		public bool useSSL
		{
			get
			{
				return this.useSSLValue;
			}
			set
			{
				this.useSSLValue = value;
			}
		}

		public int maxnotificationsNAV
		{
			get
			{
				return this.maxnotificationsNAVValue;
			}
			set
			{
				this.maxnotificationsNAVValue = value;
			}
		}

		public int maxnotificationsDSUB
		{
			get
			{
				return this.maxnotificationsDSUBValue;
			}
			set
			{
				this.maxnotificationsDSUBValue = value;
			}
		}

		public static XDSb2HL7Settings Instance
		{
			get
			{
				// The first check skips the lock once the instance exists; the second, inside the
				// lock, stops two threads that both saw null from creating two instances.
				if (XDSb2HL7Settings.instance == null)
				{
					Monitor.Enter(XDSb2HL7Settings.syncRoot);
					try
					{
						if (XDSb2HL7Settings.instance == null)
						{
							// Defaults are empty strings, popport 110 (the standard POP3 port),
							// SSL off, and limits of 1 DSUB and 30 NAV notifications; port stays 0
							// and pluginloglevel keeps the LoggingLevel default.
							XDSb2HL7Settings.instance = new XDSb2HL7Settings()
							{
								username = string.Empty,
								password = string.Empty,
								ipaddress = string.Empty,
								_errMessage = string.Empty,
								popaddress = string.Empty,
								popport = 110,
								useSSL = false,
								maxnotificationsDSUB = 1,
								maxnotificationsNAV = 30
							};
						}
					}
					finally
					{
						// Released in finally so an exception during construction does not leave
						// the lock held.
						Monitor.Exit(XDSb2HL7Settings.syncRoot);
					}
				}
				return XDSb2HL7Settings.instance;
			}
		}

		public LoggingLevel pluginloglevel
		{
			get
			{
				return this.pluginloglevelValue;
			}
			set
			{
				this.pluginloglevelValue = value;
			}
		}

		static XDSb2HL7Settings()
		{
			XDSb2HL7Settings.syncRoot = new object();
		}
	}
}
