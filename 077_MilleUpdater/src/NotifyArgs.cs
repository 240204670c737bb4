/*
 * Event data for notifications: the notify type, title and message are set once by the constructor
 * and are read-only afterwards.
 */
using System;

namespace MilleUpdater
{
	public class NotifyArgs : EventArgs
	{
		private NotifyType _notifyType;
		private string _title;
		private string _message;

		public NotifyType NotifyType
		{
			get { return _notifyType; }
		}

		public string Title
		{
			get { return _title; }
		}

		public string Message
		{
			get { return _message; }
		}

		public NotifyArgs(NotifyType NotifyType, string Title, string Message)
		{
			_notifyType = NotifyType;
			_title = Title;
			_message = Message;
		}
	}
}
