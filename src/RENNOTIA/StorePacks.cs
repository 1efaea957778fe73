/*
 * Names three serializable store pack tiers.
 */
namespace RENNOTIA
{
	[System.Serializable]
	public enum StorePacks
	{
		/// <summary>
		/// Members implicitly get values 0, 1 and 2, so reordering them changes those values.
		/// </summary>
		STARTER,
		MID,
		BIG
	}
}
