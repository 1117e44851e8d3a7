using System.Collections;
using UnityEngine;

public class LeftCommonBtns : MonoBehaviour
{
    public TodoList todoList;

    public MyPageTab myPageTab;

    public MoveObserveTab moveObserveTab;

    public PackageBtn packgageBtn;

    public CanvasGroup canvasGroup;

    public GameObject movePanelParticle;

    /// <summary>
    /// Puts the column straight into its non-clickable starting state, with no animation.
    /// </summary>
    public void Init()
    {
        todoList.Init();
        myPageTab.ColorInit();
        moveObserveTab.Init();
        packgageBtn.InitColor();
        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = false;
        movePanelParticle.SetActive(false);
    }

    public IEnumerator Animation()
    {
        todoList.Init();
        myPageTab.ColorInit();
        moveObserveTab.Init();
        packgageBtn.InitColor();

        // The package button is hidden only when both PREMIUM_PACKAGE and ALL_PACKAGE are owned;
        // owning just one still shows it.
        if (UserData.HaveProduct(ProductType.PREMIUM_PACKAGE) && UserData.HaveProduct(ProductType.ALL_PACKAGE))
        {
            packgageBtn.gameObject.SetActive(false);
        }
        else
        {
            packgageBtn.gameObject.SetActive(true);
        }

        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = false;

        iTween.ColorTo(todoList.gameObject,
            iTween.Hash(
            "alpha", 1f,
            "delay", 0.5f,
            "time", 0.25f,
            "easetype", iTween.EaseType.easeInSine
            )
        );

        // Slides in from local y 445 over 0.75 s. Its fade starts at 0.5 s and ends at 0.75 s, so
        // both finish together.
        iTween.MoveFrom(todoList.gameObject,
            iTween.Hash(
            "y", 445f,
            "islocal", true,
            "time", 0.75f,
            "easetype", iTween.EaseType.easeInSine
            )
        );

        yield return new WaitForSeconds(0.55f);

        // The tab for the current page enters first and the other 0.3 s later; both drop in from
        // local y 512.
        if(myPageTab.isMyPage)
        {
            iTween.ColorTo(myPageTab.myPageTabImg.gameObject,
                iTween.Hash(
                "alpha", 1f,
                "time", 0.5f,
                "easetype", iTween.EaseType.easeInSine
                )
            );

            iTween.MoveFrom(myPageTab.myPageTabImg.gameObject,
                iTween.Hash(
                "y", 512,
                "islocal", true,
                "time", 0.5f,
                "easetype", iTween.EaseType.easeInSine
                )
            );

            yield return new WaitForSeconds(0.3f);

            iTween.ColorTo(myPageTab.hisPageTabImg.gameObject,
                iTween.Hash(
                "alpha", 1f,
                "time", 0.5f,
                "easetype", iTween.EaseType.easeInSine
                )
            );

            iTween.MoveFrom(myPageTab.hisPageTabImg.gameObject,
                iTween.Hash(
                "y", 512,
                "islocal", true,
                "time", 0.5f,
                "easetype", iTween.EaseType.easeInSine
                )
            );
        }
        else
        {
            iTween.ColorTo(myPageTab.hisPageTabImg.gameObject,
                iTween.Hash(
                "alpha", 1f,
                "time", 0.5f,
                "easetype", iTween.EaseType.easeInSine
                )
            );

            iTween.MoveFrom(myPageTab.hisPageTabImg.gameObject,
                iTween.Hash(
                "y", 512,
                "islocal", true,
                "time", 0.5f,
                "easetype", iTween.EaseType.easeInSine
                )
            );

            yield return new WaitForSeconds(0.3f);

            iTween.ColorTo(myPageTab.myPageTabImg.gameObject,
                iTween.Hash(
                "alpha", 1f,
                "time", 0.5f,
                "easetype", iTween.EaseType.easeInSine
                )
            );

            iTween.MoveFrom(myPageTab.myPageTabImg.gameObject,
                iTween.Hash(
                "y", 512,
                "islocal", true,
                "time", 0.5f,
                "easetype", iTween.EaseType.easeInSine
                )
            );
        }

        // Waits 1 s after the second tab starts, by which time its 0.5 s tween is done.
        yield return new WaitForSeconds(1f);

        iTween.ColorTo(moveObserveTab.gameObject,
            iTween.Hash(
            "alpha", 1f,
            "time", 0.5f,
            "easetype", iTween.EaseType.easeInSine
            )
        );

        iTween.MoveFrom(moveObserveTab.gameObject,
            iTween.Hash(
            "y", -140f,
            "islocal", true,
            "time", 0.5f,
            "easetype", iTween.EaseType.easeInSine
            )
        );

        // The same ownership rule as above, negated, so the entrance tween runs only for a button
        // that is shown.
        if (!UserData.HaveProduct(ProductType.PREMIUM_PACKAGE) || !UserData.HaveProduct(ProductType.ALL_PACKAGE))
        {
            iTween.ColorTo(packgageBtn.gameObject,
                    iTween.Hash(
                    "alpha", 1f,
                    "time", 0.5f,
                    "easetype", iTween.EaseType.easeInSine
                    )
                );

            iTween.MoveFrom(packgageBtn.gameObject,
                iTween.Hash(
                "y", 445f,
                "islocal", true,
                "time", 0.5f,
                "easetype", iTween.EaseType.easeInSine
                )
            );
        }

        // The total wait is 0.55 + 0.3 + 1 + 0.5 = 2.35 s. Input and the particle come on only
        // after the last tweens end.
        yield return new WaitForSeconds(0.5f);
        movePanelParticle.SetActive(true);
        canvasGroup.blocksRaycasts = true;
    }

    public IEnumerator BtnsOffAnimation()
    {
        canvasGroup.blocksRaycasts = false;
        movePanelParticle.SetActive(false);
        iTween.ValueTo(this.canvasGroup.gameObject,
            iTween.Hash(
                "from", 1f,
                "to", 0f,
                "time", 0.25f,
                "easetype", iTween.EaseType.easeInSine,
                "onupdatetarget", this.gameObject,
                "onupdate", "OnUpdate"
                )
            );

        iTween.ColorTo(todoList.gameObject,
            iTween.Hash(
            "alpha", 0f,
            "time", 0.25f,
            "easetype", iTween.EaseType.easeInSine
            )
        );

        yield return new WaitForSeconds(0.25f);
    }

    /// <summary>
    /// Receives the ValueTo value each frame; the method name must match the "onupdate" string.
    /// </summary>
    public void OnUpdate(float _dt)
    {
        canvasGroup.alpha = _dt;
    }

    /// <summary>
    /// Applies the package-button visibility rule without any animation.
    /// </summary>
    public void Refresh()
    {
        if (UserData.HaveProduct(ProductType.PREMIUM_PACKAGE) && UserData.HaveProduct(ProductType.ALL_PACKAGE))
        {
            packgageBtn.gameObject.SetActive(false);
        }
        else
        {
            packgageBtn.gameObject.SetActive(true);
        }
    }
}
