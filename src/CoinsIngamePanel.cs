/*
 * Shows the player's coin count next to a coin icon that flips through its sprite frames in a loop
 * with random pauses. AddCoin raises the shown count with particles, a sound and tweens, while
 * QuicklyAdd raises it with no effects. OnCoinValueChange replaces the count with a given balance.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CoinsIngamePanel : MonoBehaviour
{
    public Text coinCount;
    public int CoinAmount;
    public ParticleSystem CoinParticle;
    public ParticleSystem SparkParticlle;
    public Image CoinImg;
    public Sprite[] CoinFlipSprie;

    WaitForSeconds coinFlipSecond;

    void Start()
    {
        coinFlipSecond = new WaitForSeconds(0.07f);
        coinCount.text = GameManager.Profile.Wallet.Coin.ToString();
        CoinAmount = GameManager.Profile.Wallet.Coin;
    }

    private void OnEnable()
    {
        // Starts on the last flip frame, which is also the frame left showing between flips.
        CoinImg.sprite = CoinFlipSprie[CoinFlipSprie.Length - 1];
        StartCoroutine(AnimFlipPlay());
    }

    public void AddCoin(int AmountToAdd)
    {
        CoinParticle.Play();
        SoundManager.Manager.PlaySound(SoundEnum.CoinGet, true);
        CoinAmount += AmountToAdd;
        string coinString = CoinAmount.ToString();
        // The text change waits 0.2s and takes 0.1s. Meanwhile the label scales to 0.3 over 0.3s
        // and then back down.
        coinCount.DOText(coinString, 0.1f).SetDelay(0.2f);
        coinCount.transform.DOScale(new Vector3(0.3f, 0.3f, 0.3f), 0.3f).OnComplete(() => {
            coinCount.transform.DOScale(new Vector3(0.2f, 0.2f, 0.3f), 0.3f);
        });
    }

    public void QuicklyAdd(int AmountToAdd)
    {
        CoinAmount += AmountToAdd;
        coinCount.text = CoinAmount.ToString();
    }

    IEnumerator AnimFlipPlay()
    {
        while (true)
        {
            SparkParticlle.Play();
            for (int i = 0; i < CoinFlipSprie.Length; i++)
            {
                CoinImg.sprite = CoinFlipSprie[i];
                yield return coinFlipSecond;
            }

            // The int overload excludes the upper bound, so each pause is 3, 4 or 5 seconds.
            yield return new WaitForSeconds(Random.Range(3, 6));
        }
    }

    public void OnCoinValueChange(int amountAdded, int newBalance)
    {
        coinCount.text = newBalance.ToString();
        CoinAmount = newBalance;
        if (amountAdded > 0)
        {
            CoinParticle.Play();
            SoundManager.Manager.PlaySound(SoundEnum.CoinGet, true);
        }
    }
}
