/*
 * Runs a shop of five characters paid for in stars. Start reads the star balance once, hides buy
 * buttons for characters already bought and then calls SelectedPlayerNo_ to place the selection
 * markers. Each purchase checks and spends the cached balance, saves it to TotalStars, shows it on
 * UI_Controller's reward text and stores a BuyPlayer_N flag whose value is N itself. Selecting
 * saves a 0-based number under SelectedPlayer and redraws the markers through SelectedPlayerNo_,
 * whose last step hides select buttons for characters not bought. Character 1 costs nothing;
 * characters 2 to 5 cost 4000, 5000, 6000 and 7000.
 */
using UnityEngine;

public class PlayerBuyHandler : MonoBehaviour
{
    /// <summary>
    /// Buy buttons for characters 1 to 5; each hides once that character is bought.
    /// </summary>
    public GameObject player_1_buy,player_2_buy, player_3_buy, player_4_buy, player_5_buy;
    /// <summary>
    /// Select buttons, shown only for bought characters other than the current choice.
    /// </summary>
    public GameObject selectPlayer_1, selectPlayer_2, selectPlayer_3, selectPlayer_4, selectPlayer_5;
    /// <summary>
    /// Selected markers at index 0 to 4 for characters 1 to 5; needs five entries.
    /// </summary>
    public GameObject[] selectedPlayer;

    public GameObject notSufficientCash;
    /// <summary>
    /// Cached balance read in Start; every purchase checks and spends this copy, then writes it
    /// back to TotalStars.
    /// </summary>
    int totalStars;
    SoundController soundController;
    UI_Controller ui_controler;
    void Start()
    {
        soundController = FindObjectOfType<SoundController>();
        ui_controler = FindObjectOfType<UI_Controller>();
        totalStars = Constant.GetTotalStars();

        // Same state as SelectedPlayerNo_ for 0, but this also covers negative stored values,
        // for which that method sets no marker.
        if (PlayerPrefs.GetInt("SelectedPlayer") <= 0)
        {
            selectedPlayer[0].SetActive(true);
            selectedPlayer[1].SetActive(false);
            selectedPlayer[2].SetActive(false);
            selectedPlayer[3].SetActive(false);
            selectedPlayer[4].SetActive(false);
            selectPlayer_1.SetActive(false);
            selectPlayer_2.SetActive(true);
            selectPlayer_3.SetActive(true);
            selectPlayer_4.SetActive(true);
            selectPlayer_5.SetActive(true);
        }

        // A flag counts only when it equals its character's number, e.g. BuyPlayer_3 must hold 3,
        // not 1.
        if (PlayerPrefs.GetInt("BuyPlayer_1") == 1)
        {
            player_1_buy.SetActive(false);
            selectPlayer_1.SetActive(true);
        }
        if (PlayerPrefs.GetInt("BuyPlayer_2") == 2)
        {
            player_2_buy.SetActive(false);
            selectPlayer_2.SetActive(true);
        }
        if (PlayerPrefs.GetInt("BuyPlayer_3") == 3)
        {
            player_3_buy.SetActive(false);
            selectPlayer_3.SetActive(true);
        }
        if (PlayerPrefs.GetInt("BuyPlayer_4") == 4)
        {
            player_4_buy.SetActive(false);
            selectPlayer_4.SetActive(true);
        }
        if (PlayerPrefs.GetInt("BuyPlayer_5") == 5)
        {
            player_5_buy.SetActive(false);
            selectPlayer_5.SetActive(true);
        }

        // Runs last so the stored selection sets the final markers and unbought characters lose
        // their select buttons.
        SelectedPlayerNo_();
    }
    void Update()
    {
     
    }

    public void BuyPlayer_1_()
    {
        if(soundController != null)
        {
            soundController.ButtonClickPlay();
        }
        // No star check: character 1 is marked bought for free.
        PlayerPrefs.SetInt("BuyPlayer_1", 1);
        player_1_buy.SetActive(false);
        selectPlayer_1.SetActive(true);
    }
    public void BuyPlayer_2_()
    {
        if (soundController != null)
        {
            soundController.ButtonClickPlay();
        }
        // Example: 4500 stars passes, leaves 500, saves it and shows 500; 3999 stars opens the
        // not-enough panel and changes nothing.
        if (totalStars >= 4000)
        {
            totalStars -= 4000;
            PlayerPrefs.SetInt("TotalStars", totalStars);

            // Needs a UI_Controller in the scene, found in Start.
            ui_controler.totalRewardTxt.text = "" + totalStars;

            // Stores 2, the value Start and SelectedPlayerNo_ test for character 2.
            PlayerPrefs.SetInt("BuyPlayer_2", 2);
            player_2_buy.SetActive(false);
            selectPlayer_2.SetActive(true);
        }
        else
        {
            NoEnoughCash();
        }
    }
    public void BuyPlayer_3_()
    {
        if (soundController != null)
        {
            soundController.ButtonClickPlay();
        }
        // Same flow as character 2 at a price of 5000 stars.
        if (totalStars >= 5000)
        {
            totalStars -= 5000;
            PlayerPrefs.SetInt("TotalStars", totalStars);

            ui_controler.totalRewardTxt.text = "" + totalStars;

            PlayerPrefs.SetInt("BuyPlayer_3", 3);
            player_3_buy.SetActive(false);
            selectPlayer_3.SetActive(true);
        }
        else
        {
            NoEnoughCash();
        }
    }
    public void BuyPlayer_4_()
    {
        if (soundController != null)
        {
            soundController.ButtonClickPlay();
        }
        // Same flow at 6000 stars; the flag value is 4.
        if (totalStars >= 6000)
        {
            totalStars -= 6000;
            PlayerPrefs.SetInt("TotalStars", totalStars);

            ui_controler.totalRewardTxt.text = "" + totalStars;
            PlayerPrefs.SetInt("BuyPlayer_4", 4);
            player_4_buy.SetActive(false);
            selectPlayer_4.SetActive(true);
        }
        else
        {
            NoEnoughCash();
        }
    }
    public void BuyPlayer_5()
    {
        if (soundController != null)
        {
            soundController.ButtonClickPlay();
        }
        // Same flow at 7000 stars; the flag value is 5.
        if (totalStars >= 7000)
        {
            totalStars -= 7000;
            PlayerPrefs.SetInt("TotalStars", totalStars);

            ui_controler.totalRewardTxt.text = "" + totalStars;
            PlayerPrefs.SetInt("BuyPlayer_5", 5);
            player_5_buy.SetActive(false);
            selectPlayer_5.SetActive(true);
        }
        else
        {
            NoEnoughCash();
        }
    }

    public void SelectedPlayer(int playerNo)
    {
        if (soundController != null)
        {
            soundController.ButtonClickPlay();
        }
        // playerNo is 0-based, so 0 selects character 1; values outside 0 to 4 are still saved,
        // but no marker changes for them.
        PlayerPrefs.SetInt("SelectedPlayer", playerNo);
        SelectedPlayerNo_();
    }

    /// <summary>
    /// For the saved choice, shows that character's selected marker and hides its select button.
    /// The other four get their markers hidden and, once bought, their select buttons shown.
    /// </summary>
    public  void SelectedPlayerNo_()
    {
        // GetInt returns 0 when the key was never written, so a fresh install starts with
        // character 1 selected.
        int no = PlayerPrefs.GetInt("SelectedPlayer");

        // Each branch sets all ten objects, so a new selection fully replaces the previous one.
        if(no == 0)
        {
            selectedPlayer[0].SetActive(true);
            selectedPlayer[1].SetActive(false);
            selectedPlayer[2].SetActive(false);
            selectedPlayer[3].SetActive(false);
            selectedPlayer[4].SetActive(false);
            selectPlayer_1.SetActive(false);
            selectPlayer_2.SetActive(true);
            selectPlayer_3.SetActive(true);
            selectPlayer_4.SetActive(true);
            selectPlayer_5.SetActive(true);
        }
        if (no == 1)
        {
            selectedPlayer[0].SetActive(false);
            selectedPlayer[1].SetActive(true);
            selectedPlayer[2].SetActive(false);
            selectedPlayer[3].SetActive(false);
            selectedPlayer[4].SetActive(false);
            selectPlayer_1.SetActive(true);
            selectPlayer_2.SetActive(false);
            selectPlayer_3.SetActive(true);
            selectPlayer_4.SetActive(true);
            selectPlayer_5.SetActive(true);
        }
        if (no == 2)
        {
            selectedPlayer[0].SetActive(false);
            selectedPlayer[1].SetActive(false);
            selectedPlayer[2].SetActive(true);
            selectedPlayer[3].SetActive(false);
            selectedPlayer[4].SetActive(false);
            selectPlayer_1.SetActive(true);
            selectPlayer_2.SetActive(true);
            selectPlayer_3.SetActive(false);
            selectPlayer_4.SetActive(true);
            selectPlayer_5.SetActive(true);
        }
        if (no == 3)
        {
            selectedPlayer[0].SetActive(false);
            selectedPlayer[1].SetActive(false);
            selectedPlayer[2].SetActive(false);
            selectedPlayer[3].SetActive(true);
            selectedPlayer[4].SetActive(false);
            selectPlayer_1.SetActive(true);
            selectPlayer_2.SetActive(true);
            selectPlayer_3.SetActive(true);
            selectPlayer_4.SetActive(false);
            selectPlayer_5.SetActive(true);
        }
        if (no == 4)
        {
            selectedPlayer[0].SetActive(false);
            selectedPlayer[1].SetActive(false);
            selectedPlayer[2].SetActive(false);
            selectedPlayer[3].SetActive(false);
            selectedPlayer[4].SetActive(true);
            selectPlayer_1.SetActive(true);
            selectPlayer_2.SetActive(true);
            selectPlayer_3.SetActive(true);
            selectPlayer_4.SetActive(true);
            selectPlayer_5.SetActive(false);
        }
        // A select button shows only for a bought character.
        selectPlayer_1.SetActive(selectPlayer_1.activeSelf && PlayerPrefs.GetInt("BuyPlayer_1") == 1);
        selectPlayer_2.SetActive(selectPlayer_2.activeSelf && PlayerPrefs.GetInt("BuyPlayer_2") == 2);
        selectPlayer_3.SetActive(selectPlayer_3.activeSelf && PlayerPrefs.GetInt("BuyPlayer_3") == 3);
        selectPlayer_4.SetActive(selectPlayer_4.activeSelf && PlayerPrefs.GetInt("BuyPlayer_4") == 4);
        selectPlayer_5.SetActive(selectPlayer_5.activeSelf && PlayerPrefs.GetInt("BuyPlayer_5") == 5);
    }

    /// <summary>
    /// Only shows the panel; NoEnoughCash_Off closes it.
    /// </summary>
    public void NoEnoughCash()
    {
        notSufficientCash.SetActive(true);
    }

    public void NoEnoughCash_Off()
    {
        if (soundController != null)
        {
            soundController.ButtonClickPlay();
        }
        notSufficientCash.SetActive(false);
    }
}
