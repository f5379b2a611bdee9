/// <summary>
/// Orders honours by rank, the lowest first, then by title.
/// </summary>
public static class HonoursDelegate
{
	public static int Compare(Honour a, Honour b)
	{
		if (a.rank != b.rank)
		{
			return a.rank < b.rank ? -1 : 1;
		}
		return string.CompareOrdinal(a.title, b.title);
	}
}
