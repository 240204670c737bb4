/*
 * Plain data holder with only public fields and no behaviour: two identifying strings, an image
 * with position and size, another string and two timestamps.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Mille;
using MilleApp;
using PelvaFen;
using Utility;

namespace PelvaFen {
	public class user_firma {
		public string userid;
		public string modello;
		public System.Drawing.Image immagine;
		/// <summary>
		/// With no constructor, unset numbers stay zero, strings and the image null, and both dates
		/// DateTime.MinValue.
		/// </summary>
		public int x;
		public int y;
		public int width;
		public int height;
		public string firma_ini;
		public DateTime data_upd;
		public DateTime time_last;
	}
}
