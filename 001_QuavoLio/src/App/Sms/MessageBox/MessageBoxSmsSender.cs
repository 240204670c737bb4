/*
 * Shows the phone number and text in a message box instead of sending them; configuration and
 * proxy are ignored.
 */
using System.Collections.Generic;
using System.Net;
using QuavoLio;
 namespace App.Sms.MessageBox
	 { internal class MessageBoxSmsSender:ISms { 
	 public void Init(Dictionary<string,string>c)
	 { } 
	 public string SendSMS(string phone,string text)
	 { System.Windows.Forms.MessageBox.Show("SMS FAKE Seding to: "+phone+" message: "+text);
	 return "OK-FAKE"; } 
	 public void SetProxy(WebProxy c)
	 { } } }
