// Stand-in for NGUI's UILabel: a text widget whose height follows its text.
public class UILabel : UIWidget
{
	private string mText = "";

	public int fontSize = 20;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public bool supportEncoding = true;

	public string text { get { return mText; } set { mText = value ?? ""; } }

	// No shrink-to-fit here, so the printed size is the set size.
	public int finalFontSize { get { return fontSize; } }

	// One fontSize per line; setting the height is ignored, as for a label that resizes its height.
	public override int height
	{
		get
		{
			int lines = 1;
			foreach (char c in mText) if (c == '\n') lines++;
			return lines * fontSize;
		}
	}
}
