/*
 * Holds two public string fields, mailuid and notifica, with no behavior.
 */
using System;

namespace X1V1Gateway
{
    class ObxElement {
		public String mailuid;
		public String notifica;
	}
}
