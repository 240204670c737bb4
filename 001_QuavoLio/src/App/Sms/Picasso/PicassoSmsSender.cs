/*
 * Sends the message text through the sendMessagesPIC call of a service client, filling the request
 * from five values saved by Init, and returns the service's result string. Init must run before
 * SendSMS, and a missing key in its dictionary throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Net;
using QuavoLio;
using QuavoLio.PicassoProxyService;
 namespace App.Sms.Picasso
	 { internal class PicassoSmsSender:ISms { private string _username;
	 private string _password;
	 private string _email;
	 private string _numero_rossa;
	 private string _base64file;
	 public void Init(Dictionary<string,string>c)
	 { _username = c["username"];
	 _password = c["password"];
	 _email = c["email"];
	 _numero_rossa = c["prescriptionDescription"];
	 _base64file = c["prescriptionFile"];
	 } 
	 public string SendSMS(string phone,string text)
	 { string risultato=string.Empty;
	 string message=string.Empty;
	 SendMessagesPICPortTypeClient client=new SendMessagesPICPortTypeClient();
	 // The text becomes the prescription's NRE; the message output is discarded.
	 client.sendMessagesPIC(new Practitioner(){id=_password},
    new Patient(){id=_username},
		new Prescription(){date=_email,
NRE=text,  description=_numero_rossa,  contentB64=_base64file},DateTime.Now,out risultato,out  message); return risultato; } 
	 public void SetProxy(WebProxy c)
	 { } } }
