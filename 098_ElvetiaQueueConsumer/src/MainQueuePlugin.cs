/*
 * Turns the plugin contract into a timer-driven polling loop that derived classes fill in through
 * abstract hooks. Start checks the license, cleans up data, sets a 30-second interval, attaches
 * the tick handler, and starts the WinForms timer only if environment setup succeeds. Each tick
 * pauses the timer, runs DoWork and then resumes it. property_set can force an immediate run or
 * pass other settings on to the derived class. The _envReady flag is shared by Start, Stop and the
 * tick handler, and it gates every timed run.
 */
using System;
using System.Windows.Forms;
using Eu.Teltaza.MilleCommons.Beans;

namespace Elvetia.Queue.Consumer
{
  using log4net;
  public abstract class MainQueuePlugin:BaseQueuePlugin
	{
    private static ILog Logger = log4net.LogManager.GetLogger(typeof(MainQueuePlugin));

		protected IPluginHost _host;
		protected Utility.DBConnectionParams _connection;
		protected Beans.ACNUser _user;
		protected string _name;
		protected string _description;
		protected string _author;
		protected string _version;
		protected System.Windows.Forms.UserControl _mainInterface;
    protected bool _envReady = false;
    protected bool close_after_dispatching = false;
    public const int DEFAULT_INTERVAL = 30000; //30 S
    private System.Windows.Forms.Timer _timer = new Timer();

		public MainQueuePlugin()
		{
      // Calls the derived Init during base construction, so the override runs before the derived
      // constructor body.
      Init(); 
		}

		public override IPluginHost Host{ get{ return _host; } set{ _host = value; } }
		public override Utility.DBConnectionParams Connection{ get{ return _connection; } set{ _connection = value; }}
		public override Beans.ACNUser User{ get{ return _user; } set{ _user = value; }}

		public override string Name{ get{ return _name; } }
		public override string Description{ get{ return _description; } }
		public override string Author{ get{ return _author; } }
		public override string Version{ get{ return _version; } }
		public override System.Windows.Forms.UserControl MainInterface{ get{ return _mainInterface; } }
		#region IQueuePlugin Members
    
		public override void Start()
		{
			try
			{
				_envReady = false;
				// Returning here leaves _envReady false and the timer stopped, so no tick ever
				// reaches DoWork.
				if (!CheckLicense()) return;
        CleanupData();

        //Time definition
        SetTimerInterval(DEFAULT_INTERVAL);

        //Timer declaration
        _timer.Tick += new System.EventHandler(OnTimerEvent);

        //Enviroment Initialization 
        _envReady = InitializeEnviroment();
          
        //Start Timer
        if (_envReady)
        {
          _timer.Start();
        }
			}
      catch(Exception ex)
      {
        Logger.Error(ex.Message,ex);
      }
		}

    //Not overridable and must Invoke DoWork()
    private void OnTimerEvent(object sender, EventArgs e)
    {
      Logger.Debug("OnTimerEvent");
      if (!_envReady) 
      { 
        Logger.Debug("_envReady = false");
        return; 
      }

      //Suspend the Timer
      _timer.Enabled = false;

      //Do the Job of the plugin
      try
      {
        DoWork();
      }
      catch (Exception ex)
      {
        Logger.Error(ex.Message, ex);
      }

      //Resume the timer
      _timer.Enabled = true;
    }

    //Not overridable
    protected void SetTimerInterval(int interval)
    {
      _timer.Interval = interval;
    }

		public override void Stop()
		{
			//Disable timer
			_timer.Enabled = false;
			//DisposeTimer
			_timer.Dispose();
			//Environment deactivation
      _envReady = false;

			try
			{
				UnInitializeEnviroment();
			}
			catch
			{}
		}

		public override void property_set(string name, string value)
		{
			switch (name)
			{
				case "close_after_dispatching":
					// The flag is set to true whatever the value is, and nothing shown here ever
					// clears it.
					close_after_dispatching = true;
					return;
				case "schedule_now":
					_timer.Enabled = false;
					try
					{
						ScheduleNow(value);
					}
					catch{}
					// The timer is re-enabled even if ScheduleNow threw, and even if Start never
					// started it. Any such tick returns early while _envReady is false.
					_timer.Enabled = true;
					return;
				default:
					try
					{
						PropertySet(name, value);
					}
					catch{}
					return;
			}
		}
		protected virtual void ScheduleNow(string value)
		{
			_timer.Enabled = false;
			DoWork();
			_timer.Enabled = true;
		}

		protected virtual void PropertySet(string name, string value){}
		#endregion

		//Abstract methods 
		protected abstract void Init();
		protected abstract void DoWork();
    protected abstract bool CheckLicense();
    protected abstract bool InitializeEnviroment();
    protected abstract void UnInitializeEnviroment();
    protected abstract void CleanupData();
	}

}
