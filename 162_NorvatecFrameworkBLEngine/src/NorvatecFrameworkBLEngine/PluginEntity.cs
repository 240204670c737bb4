/*
 * Pairs a name string with a byte array in a mutable holder; both stay null until set.
 */
using System;

namespace NorvatecFrameworkBLEngine
{
	internal class PluginEntity {
		
		private System.String name;
		
		private System.Byte[] content;
		
		public System.String Name {
			get { return name; }
			set { name = value; }
		}

		public System.Byte[] Content {
			// Returns the stored array reference, so changes to its bytes show up here.
			get { return content; }
			set { content = value; }
		}

		public PluginEntity () {

		}
	}
}
