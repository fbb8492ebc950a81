using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Shows the coins and diamonds the game state shows.
/// </summary>
public class CurrencyCountersPresenter : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI coinCounter;

    [SerializeField]
    private TextMeshProUGUI diamondCounter;


    public void Initialize()
    {
        GameState.Get().ShownCoins.Subscribe(amount => coinCounter.text = amount.ToString());
        GameState.Get().ShownDiamonds.Subscribe(amount => diamondCounter.text = amount.ToString());
    }
}
