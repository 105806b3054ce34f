using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu UI; totalRewardTxt shows the star balance.
/// </summary>
public class UI_Controller : MonoBehaviour
{
    public Text totalRewardTxt;
}
