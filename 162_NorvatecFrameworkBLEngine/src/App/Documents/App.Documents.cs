/*
 * Holds a document's name and raw payload bytes; the setters store the given references without
 * copying or checking them.
 */
namespace App.Documents
{
	internal class Document
	{
		private string name;

		private byte[] payload;

		public string GetName()
		{
			return name;
		}

		public void SetName(string value)
		{
			name = value;
		}

		public byte[] GetPayload()
		{
			return payload;
		}

		public void SetPayload(byte[] value)
		{
			payload = value;
		}
	}
}
