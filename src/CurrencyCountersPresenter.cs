using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Stub: counters are serialized but Initialize binds nothing.
/// </summary>
public class CurrencyCountersPresenter : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI coinCounter;

    [SerializeField]
    private TextMeshProUGUI diamondCounter;


    public void Initialize()
    {
    }
}
