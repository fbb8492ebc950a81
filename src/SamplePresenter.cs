/*
 * Keeps a single scene instance that binds the coin and diamond counts from MaternityGameState to
 * SampleView's texts, and offers button handlers that step each count by one. Awake has to run
 * before Instance is read.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class SamplePresenter : MonoBehaviour
{
    private static SamplePresenter instance;
    public static SamplePresenter Instance
    {
        get
        {
            // Before any Awake has run, this logs a warning and returns null.
            if (instance == null)
            {
                Debug.LogWarning("No instance of SamplePresenter was found on scene!");
            }

            return instance;
        }
    }

    void Awake()
    {
        // A later duplicate only logs a warning, so the first instance stays registered.
        if (instance != null && instance != this)
        {
            Debug.LogWarning("Multiple instances of SamplePresenter were found!");
        }
        else
        {
            instance = this;
        }
    }

    public void Initialize()
    {
        // Writes the current value into the text and rewrites it on every change.
        MaternityGameState.Get().Coins.SubscribeToText(SampleView.Instance.CoinsText);
        MaternityGameState.Get().Diamonds.SubscribeToText(SampleView.Instance.DiamondsText);
    }

    public void CoinsPlusButton()
    {
        ++MaternityGameState.Get().Coins.Value;
    }

    public void CoinsMinusButton()
    {
        --MaternityGameState.Get().Coins.Value;
    }

    public void DiamondsPlusButton()
    {
        ++MaternityGameState.Get().Diamonds.Value;
    }

    public void DiamondsMinusButton()
    {
        --MaternityGameState.Get().Diamonds.Value;
    }
}
