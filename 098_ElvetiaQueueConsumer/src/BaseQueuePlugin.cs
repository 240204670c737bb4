/*
 * Defines the abstract base for queue plugins and the two event-argument types it carries. Every
 * contract member stays abstract here. What the base adds is the Notify and SendMessage events,
 * which derived classes raise through the protected OnNotify and OnSendMessage helpers, with the
 * plugin itself as the sender.
 */
using System;
using Eu.Teltaza.MilleCommons.Beans;

namespace Elvetia.Queue.Consumer
{
	public abstract class BaseQueuePlugin : IQueuePlugin
	{
		public abstract IPluginHost Host{ get; set; }
		public abstract Utility.DBConnectionParams Connection{ get; set; }
		public abstract Beans.ACNUser User{ get; set; }

		public abstract string Name{ get; }
		public abstract string Description{ get; }
		public abstract string Author{ get; }
		public abstract string Version{ get; }
		public abstract System.Windows.Forms.UserControl MainInterface{ get; }

		public abstract void Start();
		public abstract void Stop();
		public abstract void CheckDataOnDemand();
		public abstract void EnableService(bool bEnable);
		public abstract void property_set(string name, string value);
		
		public event NotifyEventHandler Notify;
		protected virtual void OnNotify(NotifyArgs na)
		{
			// Raises the event only when at least one handler is subscribed, so a plugin with no
			// listener fires nothing.
			if (Notify != null) Notify(this, na);
		}

		public event SendMessageEventHandler SendMessage;
		protected virtual void OnSendMessage(SendMessageArgs sma)
		{
			if (SendMessage != null) SendMessage(this, sma);
		}
	}

	public class NotifyArgs:EventArgs
	{
		private NotifyType _notifyType;
		private string     _title;
		private string     _message;
		private int        _timeDelay = 1000;

		public NotifyType NotifyType{ get{return _notifyType; } }
		public string Title{ get{return _title; } }
		public string Message{ get{return _message; } }
		public int TimeDelay{ get{return _timeDelay; } }

		public NotifyArgs(NotifyType NotifyType, string Title, string Message)
		{
			_notifyType = NotifyType;
			_title = Title;
			_message = Message;
			_timeDelay = 1000;
		}

		/// <summary>
		/// A call with exactly three arguments binds to the first constructor, because overload
		/// resolution prefers the one that needs no default value. Either way the delay ends up as
		/// 1000.
		/// </summary>
		public NotifyArgs(NotifyType NotifyType, string Title, string  Message, int optionaltimeDelay = 1000)
		{
			_notifyType = NotifyType;
			_title = Title;
			_message = Message;
			_timeDelay = optionaltimeDelay;
		}
	}

	public class SendMessageArgs:EventArgs
	{
		private string _message;
		public string Message{ get{return _message; } }

		public SendMessageArgs(string Message)
		{
			_message = Message;
		}
	}
}
