/*
 * Keeps the player's coin count in SecurityPlayerPrefs under PlayerCoin, read fresh on each access
 * with 0 as default.
 */
using UnityEngine;

public class CoinManager : Singleton<CoinManager> {
    public int Coin {
        get {
            return coin;
        }
    }

    int coin {
        get {
            return SecurityPlayerPrefs.GetInt("PlayerCoin", 0);
        }
        // Clamps at zero, so spending more than is held leaves 0: with 50 coins, UseCoin(80)
        // stores 0 rather than -30.
        set {
            if (value <= 0) {
                SecurityPlayerPrefs.SetInt("PlayerCoin", value: 0);
            } else {
                SecurityPlayerPrefs.SetInt("PlayerCoin", value);
            }
        }
    }

    public void GetCoin(int _coin, bool _playSound = true) {
        if (_playSound) {
        }

        coin += _coin;

        BCSceneManager.Instance.CurrentScene().scene.GetComponent<BCScene>().RefreshScene();
    }

    public void UseCoin(int _coin, bool _playSound = true) {
        if (_playSound) {
        }

        coin -= _coin;
    }

}
