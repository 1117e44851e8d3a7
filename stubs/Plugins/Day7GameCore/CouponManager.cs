// Stand-in for the SDK's coupon client and server (Day7GameCore): only codes a test registers pay, once;
// an unknown code gets the server's invalid-coupon code "IC", a used one "CUA"; without the network the
// check fails with "N".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Day7GameCore
{
    public class CouponServerData
    {
        public class Reward
        {
            public int compIdx;
            public int compCnt;
        }
    }

    public class CouponManager : MonoBehaviour
    {
        static readonly Dictionary<string, CouponServerData.Reward[]> coupons = new Dictionary<string, CouponServerData.Reward[]>();
        static readonly HashSet<string> used = new HashSet<string>();

        public event Action<CouponServerData.Reward[]> OnReward;
        public event Action<string, string> OnFailed;

        /// <summary>Test hook: makes code a coupon worth rewards, usable once.</summary>
        public static void Register(string code, params CouponServerData.Reward[] rewards)
        {
            coupons[code] = rewards;
            used.Remove(code);
        }

        public void CouponCheck(string code)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable) OnFailed?.Invoke("N", "network error");
            else if (used.Contains(code)) OnFailed?.Invoke("CUA", "coupon already used");
            else if (!coupons.TryGetValue(code, out var rewards)) OnFailed?.Invoke("IC", "invalid coupon");
            else
            {
                used.Add(code);
                OnReward?.Invoke(rewards);
            }
        }
    }
}
