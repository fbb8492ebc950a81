/// <summary>
/// Holds the current save as one static, replaceable Save object.
/// </summary>
public static class SaveLoadController
{
	public class Save
	{
		public string ID = string.Empty;
	}

	public static Save SaveState = new Save();
}
