using UnityEngine;

public static class Constant
{
    /// <summary>
    /// The star balance saved under TotalStars, where PlayerBuyHandler writes it after a purchase.
    /// </summary>
    public static int GetTotalStars()
    {
        return PlayerPrefs.GetInt("TotalStars");
    }
}
