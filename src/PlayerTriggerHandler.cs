using UnityEngine;

/// <summary>
/// On the player; plays its animations through the animationController_Me beside it.
/// </summary>
public class PlayerTriggerHandler : MonoBehaviour
{
    animationController_Me animController;

    void Start()
    {
        animController = GetComponent<animationController_Me>();
    }

    public void PlayPikUpAnimation()
    {
        animController.PikAnim();
    }
}
