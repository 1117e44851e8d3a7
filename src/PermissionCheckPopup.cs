/*
 * The Okay button requests the phone-state permission, checks it after a short wait, and starts
 * the delayed offerwall if the permission was granted. The popup then closes whether or not it was
 * granted.
 */
using System.Collections;
using UnityEngine;

public class PermissionCheckPopup : Layer
{
    private Coroutine checkCoroutine;

    public void OkayBtn()
    {
        // A second tap stops the running check before starting a new one, so only one check runs
        // at a time.
        if (checkCoroutine != null)
        {
            StopCoroutine(checkCoroutine);
            checkCoroutine = null;
        }

        checkCoroutine = StartCoroutine(PermissionCheck());
    }

    private IEnumerator PermissionCheck()
    {
        Day7AdPlugin.AndroidInterface.requestPermission(Day7AdPlugin.PERMISSION.READ_PHONE_STATE);
        yield return new WaitForSeconds(0.25f);

        if (Day7AdPlugin.AndroidInterface.checkPermission(Day7AdPlugin.PERMISSION.READ_PHONE_STATE) == true)
        {
            Singleton<LayerManager>.Instance.DelayOfferwall();
        }

        yield return new WaitForEndOfFrame();
        BackBtn();
    }
}
