/// <summary>
/// Holds a title and a byte payload behind paired getters and setters.
/// </summary>
internal class ContentRecord
{
	public ContentRecord()
	{
	}
	private string title;
	private byte[] payload;
	public string GetTitle() => title;
	public void SetTitle(string o) => title = o;
	public byte[] GetPayload() => payload;
	/// <summary>
	/// Keeps the caller's array itself, so later edits to it show here.
	/// </summary>
	public void SetPayload(byte[] o) => payload = o;
}
