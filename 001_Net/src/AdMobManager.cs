using System;
using DynamicInfo;
using Net.WWW;
using UnityEngine;
using GoogleMobileAds.Api;
using Utility;

/// <summary>
/// 広告を管理するマネージャー
/// </summary>
public class AdMobManager : SingletonMonoBehaviour<AdMobManager>
{
        public string _iosAppId = "YOUR_IOS_ADMOB_APP_ID";
        public string _androidAppId = "YOUR_ANDROID_ADMOB_APP_ID";
        
        public string _iosVideoId1 = "YOUR_IOS_REWARDED_AD_UNIT_ID_1";
        public string _iosVideoId2 = "YOUR_IOS_REWARDED_AD_UNIT_ID_2";
        
        public string _androidVideoId1 = "YOUR_ANDROID_REWARDED_AD_UNIT_ID_1";
        public string _androidVideoId2 = "YOUR_ANDROID_REWARDED_AD_UNIT_ID_2";

        private RewardBasedVideoAd _rewardBasedVideo;

        private bool isFirst = true;
        private LobbyHandler _lobbyHandler;

        public AdMobManager()
        {
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Init()
        {
                Debug.Log("AdMobManager Init Start");
                
#if UNITY_IOS
                var appid = _iosAppId;
#elif UNITY_ANDROID
                var appid = _androidAppId;
#else
                var appid = "unexpected_platform";
#endif
                if (appid.Length <= 0)
                {
                        Debug.Log("AppId is empty.");
                        return;
                }
                MobileAds.Initialize(appid);
                Debug.Log($"Initialize appId : {appid}");

                _rewardBasedVideo = RewardBasedVideoAd.Instance;

                // Add some events to handle the ad events.
                _rewardBasedVideo.OnAdLoaded += OnAdLoaded;
                _rewardBasedVideo.OnAdFailedToLoad += OnAdFailedToLoad;
                _rewardBasedVideo.OnAdOpening += OnAdOpened;
                _rewardBasedVideo.OnAdStarted += OnAdStarted;
                _rewardBasedVideo.OnAdRewarded += OnAdRewarded;
                _rewardBasedVideo.OnAdClosed += OnAdClosed;
                _rewardBasedVideo.OnAdLeavingApplication += OnAdLeftApplication;
                
                Debug.Log("AdMobManager Init End");
        }

        /// <summary>
        /// 広告を表示する
        /// </summary>
        public void Show()
        {
                if (_rewardBasedVideo == null)
                {
                        return;
                }
                // The manager outlives the lobby scene, so each show takes the current scene's handler.
                _lobbyHandler = FindObjectOfType<LobbyHandler>();

                if (_rewardBasedVideo.IsLoaded())
                {
                        _rewardBasedVideo.Show();
                }
                else
                {
                        Debug.Log("Ad Start");
                        RequestRewardedMovieAd();
                }
        }


        /// <summary>
        /// 広告をロードして表示
        /// </summary>
        private void RequestRewardedMovieAd()
        {
                Debug.Log("RequestRewardedMovieAd Start");
                
                var adUnitId = string.Empty;

                if (isFirst)
                {
                        #if UNITY_IOS
                                adUnitId = _iosVideoId1;
                        #elif UNITY_ANDROID
                                adUnitId = _androidVideoId1;
                        #else
                                adUnitId = "unexpected_platform";
                        #endif
                }
                else
                {
                        #if UNITY_IOS
                                adUnitId = _iosVideoId2;
                        #elif UNITY_ANDROID
                                 adUnitId = _androidVideoId2;
                        #else
                                        adUnitId = "unexpected_platform";
                        #endif
                }
                isFirst = !isFirst;

                if (adUnitId.Length <= 0)
                {
                        throw new Exception("Ad id is null.");
                }
                var request = new AdRequest.Builder().Build();

                Debug.Log($"LoadAd {adUnitId}");
                _rewardBasedVideo.LoadAd(request, adUnitId);
                Debug.Log("RequestRewardedMovieAd End");
        }

        
        //--------------
        // イベント
        //--------------
        
        /// <summary>
        /// ロードされた
        /// </summary>
        private void OnAdLoaded(object sender, EventArgs args)
        {
                Debug.Log("OnAdLoaded");
                _rewardBasedVideo.Show();
        }

        /// <summary>
        /// 広告の表示が終わった
        /// </summary>
        private void OnAdClosed(object sender, EventArgs args)
        {
                Debug.Log("OnAdClosed");
                
                SingletonMonoBehaviour<Bgm.BgmManager>.Instance.Unmute();
                _lobbyHandler.AddQueue(() =>
                {
                        _lobbyHandler._OnAdClosed();
                });
        }

        /// <summary>
        /// 広告のロードに失敗した
        /// </summary>
        private void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
                Debug.Log($"OnAdFailedToLoad event received with message: {args.Message}");
                
                SingletonMonoBehaviour<Bgm.BgmManager>.Instance.Unmute();
                _lobbyHandler.AddQueue(() =>
                {
                        _lobbyHandler._OnFailToLoadAd(args.Message);
                });
        }

        /// <summary>
        /// 広告が開いた
        /// </summary>
        private void OnAdOpened(object sender, EventArgs args)
        {
                Debug.Log("OnAdOpened event received");
                SingletonMonoBehaviour<Bgm.BgmManager>.Instance.Mute();
        }

        /// <summary>
        /// 広告の再生が開始した
        /// </summary>
        private void OnAdStarted(object sender, EventArgs args)
        {
                Debug.Log("OnAdStarted event received");
        }

        /// <summary>
        /// 広告が最後まで再生された
        /// </summary>
        private void OnAdRewarded(object sender, Reward args)
        {
                string type = args.Type;
                double amount = args.Amount;
                Debug.Log("OnAdRewarded event received for " + amount.ToString() + " " + type);
                
                _lobbyHandler.AddQueue(() =>
                {
                        WebClient.Instance.Request(
                                "/player/{0}/ads/reward", 
                                MessageData.Data(), 
                                MyInfo.Instance.Pid
                        );
                });
        }

        /// <summary>
        /// 他の広告に遷移した
        /// </summary>
        private void OnAdLeftApplication(object sender, EventArgs args)
        {
                Debug.Log("OnAdLeftApplication event received");
        }
}
