/*
 * Draws the aiming overlay for the ShootingPlayerController found among its parents. While the
 * slider is visible, it fills with the aim value and sizes the red dot as a fraction of this rect.
 * While aiming, it names what is under the sight. The overlay turns on when the player enters Aim,
 * subject to a GameController.oPlayer check. It turns off on any other status or on reset. Start
 * must find the controller, since it subscribes to its events.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_RedDotUI : MonoBehaviour
{
    public GameObject ui;
    public Image slider;
    public Text targetNameText;

    public RectTransform redDot;

    private ShootingPlayerController playerController;
    private RectTransform m_rect;
    private Vector2 screenSize;

    private void Start()
    {
        m_rect = GetComponent<RectTransform>();
        playerController = GetComponentInParent<ShootingPlayerController>();
        playerController.onPlayerGamingStatusChange += OnPlayerGamingStatusChange;
        playerController.onResetPlayer += OnPlayerReset;

        ui.SetActive(false);        
    }

    private void Update()
    {
        if (playerController == null)
        {
            return;
        }

        if (slider.gameObject.activeSelf)
        {
            slider.fillAmount = playerController.getAimValue;

            screenSize = new Vector2(m_rect.rect.width, m_rect.rect.height);
            // uSize and vSize are fractions of this rect: on an 800x600 rect, values of 0.1 and
            // 0.2 give an 80x120 dot.
            redDot.sizeDelta = new Vector2(screenSize.x * playerController.redDot.uSize, screenSize.y * playerController.redDot.vSize);
        }

        if (playerController.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Aim)
        {
            switch (Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.goalType)
            {
                case ShootingGameGoalType.Score:
                    // Score goals show the ring under the sight, such as 7Point, and nothing for
                    // ring 0 or below; Battle mode always clears the text.
                    if (playerController.fireData != null)
                    {
                        if (playerController.fireData.ring > 0)
                        {
                            targetNameText.text = playerController.fireData.ring + "Point";
                        }
                        else
                        {
                            targetNameText.text = string.Empty;
                        }

                        if (Cyvotor_ComponentSingletonObject<GameController>.instance.gameLevel.gameMode == ShootingGameMode.Battle)
                        {
                            targetNameText.text = string.Empty;
                        }
                    }
                    break;
                case ShootingGameGoalType.Kill:
                    if (playerController.fireData != null)
                    {
                        // Kill goals show the name of the first target; an empty list clears the
                        // text.
                        if (playerController.fireData.targets.Count > 0)
                        {
                            ShootingTarget target = playerController.fireData.targets[0];
                            targetNameText.text = target.name;
                        }
                        else
                        {
                            targetNameText.text = string.Empty;
                        }
                    }
                    break;
            }
        }
        else
        {
            targetNameText.text = string.Empty;
        }
    }

    private void OnPlayerGamingStatusChange(ShootingPlayerController.PlayerGamingStatus changeStatus)
    {
        if (changeStatus == ShootingPlayerController.PlayerGamingStatus.Aim)
        {
            // With oPlayer null the overlay always shows, even when currentPlayer is also null.
            if (Cyvotor_ComponentSingletonObject<GameController>.instance.gamingData.currentPlayer != GameController.oPlayer || GameController.oPlayer == null)
            {
                ui.SetActive(true);
            }
        }
        else
        {
            ui.SetActive(false);
        }
    }

    private void OnPlayerReset()
    {
        // A reset hides the overlay even if the status stays Aim; it reappears only on the next
        // change to Aim.
        ui.SetActive(false);
    }
}
