using UnityEngine;
using System;
using GameUtil;

public class PaymentSDK : MonoBehaviour {
	AndroidJavaClass mJavaClass = null;
	public bool isCM = false;
	public bool _testHaveInternet = true;
	public int limitPrice = 30;
	public bool isFreeVersion = false;

	/// <summary>
	/// 查询计费限制金额.
	/// </summary>
	public void getLimitPrice() {

		if (mJavaClass == null)  return;
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				string price = mJavaClass.CallStatic<string>("getprice"); //当天金额及日限制费
				limitPrice = int.Parse (price);
                if (isFreeVersion) limitPrice = 0;
			}
		}
	}

    public void getFreeVersion()
    {
        limitPrice = 0;
        isFreeVersion = true;
    }

	/// <summary>
	/// 检测计费是否达到日限制
	/// </summary>
	/// <returns>true表示达到限制,false表示没有达到限制</returns>
	bool checkLimit() {
		if (PaymentManager.instance.getChargePriceCountForToday ()>= limitPrice) {
			if (isLimit == 0) {
				isLimit = 1;
				return true;//第一次计费到达限制给者一次机会提示充值金额方法.已经到达日计费限制金额
			}
		}
		return false;
	}

	public int isLimit {
		get{ 
			return PlayerUtils.GetInt ("isLimit", 0);
		}
		set {
			PlayerUtils.Save ("isLimit", value);
		}
	}

	/// <summary>
	/// 初始化计费sdk.
	/// </summary>
	public void initPaymentSDK() {
		DontDestroyOnLoad(gameObject);
		if (PaymentManager.instance.useGamecenter && Application.platform == RuntimePlatform.Android) {
			mJavaClass = new AndroidJavaClass ("com.dorteza.PaymentSdkV2.PaymentJoy");
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
					Debug.Log ("onCreate start--V2");
					mJavaClass.CallStatic("onCreate" ,jo);
				}
			} 
		}
	}


	/// <summary>
	/// 该方法用于计费类需要主动初始化
	/// </summary>
	public void CallInitSDK(){
#if UNITY_ANDROID
		if (PaymentManager.instance.useGamecenter && Application.platform == RuntimePlatform.Android) {
			mJavaClass = new AndroidJavaClass ("com.dorteza.PaymentSdkV2.PaymentJoy");
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
					mJavaClass.CallStatic("initSdk" ,jo);
				}
			}
		}
#endif
	}

	/// <summary>
	/// 实时判断是否已经开通手机功能,通知java端是否可以订购成功.true表示可以,false表示不可以。
	/// </summary>
	public void getIsCMUser() {
		if (Application.platform == RuntimePlatform.Android) {
			if (mJavaClass == null) {
				isCM = false;
				return;
			}
			isCM=mJavaClass.CallStatic<bool>("isCMuser");
		}
	}

	public bool isHaveInternet{
		get{
			if (Application.platform == RuntimePlatform.WindowsEditor) {
				return _testHaveInternet; 
			}
            if (mJavaClass == null) return Application.internetReachability != NetworkReachability.NotReachable;
            using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                    return mJavaClass.CallStatic<bool>("IsHaveInternet",jo);
                }
            }
		}
	}
	
	/// <summary>
	/// Android端初始化运营商通信使用的话费代扣计费服务
	/// </summary>
	public void InitOperator() {
		if (Application.platform == RuntimePlatform.Android) {
			if (mJavaClass == null)  return;
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
					mJavaClass.CallStatic("initOperator" ,jo);
				}
			}
		}
	}
	
	/// <summary>
	/// 打开关闭移动网络
	/// </summary>
	/// <param name="isOpen">If set to <c>true</c> is open.</param>
	public void SetMobileNet( bool isOpen) {
        if (Application.platform == RuntimePlatform.Android) {
			if (mJavaClass == null)  return;
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
					mJavaClass.CallStatic("setMobileNet" ,jo, isOpen);
				}
			}
		}
	}
	
	/// <summary>
	/// 游戏退出时调用为了保证玩家的广告奖励情况可以调度.
	/// </summary>
	public void onPause() {
		if (mJavaClass == null)  return;
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
				mJavaClass.CallStatic("pause" ,jo);
			}
		}
	}


	/// <summary>
	/// 开始计费,计费最后会调用PaySDKCallback Java端的回调.
	/// </summary>
	/// <param name="_chargeIndex">_charge index.</param>
	public void startPayment (int _chargeIndex) {
        if (Application.platform == RuntimePlatform.Android) {
			if (mJavaClass == null)  return;
			mJavaClass.CallStatic("doCharge" ,_chargeIndex);
		} else if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
			JavaInterface.self.testSuccess(_chargeIndex);
		}
	}

    private void OnIOSPayFail(string message){
        Debug.LogWarning("OnIOSPayFail___" + message);
        PaymentManager.instance.OnPayHandleResult(PaymentResultCode.PAYMENT_FAILED, -1, -1);
        if(PaymentManager.instance.mIOSCallback != null)
        {
            PaymentManager.instance.mIOSCallback.OnIOSPayFail (message);
        }
        else
        {
            Debug.LogError("设置IOS计费结果回调--PaymentManager.instance.RegisterIOSCallback");
        }
    }

    private void OnIOSPaySuccess(bool result, int chargeId, string productIdentifier) {
        Debug.Log("OnIOSPaySuccess" + chargeId);
        PaymentManager.instance.OnPayHandleResult(PaymentResultCode.PAYMENT_SUCCESS, chargeId, -1);
        if(PaymentManager.instance.mIOSCallback != null)
        {
            PaymentManager.instance.mIOSCallback.OnIOSPaySuccess (chargeId, -1, productIdentifier);
        }
        else
        {
            Debug.LogError("设置IOS计费结果回调--PaymentManager.instance.RegisterIOSCallback");
        }
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void exitGame() {
        if (Application.platform == RuntimePlatform.Android) {
			if (mJavaClass == null)  return;
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                    PlayerPrefs.Save();
                    mJavaClass.CallStatic("exitGame" , jo);
				}
			}
		}
    }
	
	/// <summary>
	/// 是否有更多游戏
	/// </summary>
	/// <returns><c>true</c> if this instance have more game; otherwise, <c>false</c>.</returns>
	public bool haveMoreGame() {
		try{
			if (mJavaClass == null)  return false;
			return mJavaClass.CallStatic<bool>("haveMoreGame");
		}catch(Exception){
			return false;
		}
	}
	
	/// <summary>
	/// 开始更多游戏
	/// </summary>
	public void startMoreGame() {
		try{
			if (mJavaClass == null)  return;
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					 mJavaClass.CallStatic("startMoreGame" , jo);
				}
			}
		}catch(Exception){
		}
	}

	/// <summary>
	/// 是否开了音乐
	/// </summary>
	/// <returns><c>true</c> if this instance is music; otherwise, <c>false</c>.</returns>
	public bool isMusic(){

		if (mJavaClass == null)  {
			return true;
		}

		return mJavaClass.CallStatic<bool>("isMusicon");
	}

	public string getAbout(){
		if (RuntimePlatform.Android != Application.platform)  {
			return "这里是关于信息文本";
		}
		if (mJavaClass == null) {
			return "";
		}

		return mJavaClass.CallStatic<string>("getaboutstr");
	}

	public string getHelp(){

		if ( RuntimePlatform.Android != Application.platform)  {
			return "这里是帮助信息文本";
		}
		
		if (mJavaClass == null) {
			return "";
		}
		
		return mJavaClass.CallStatic<string>("gethelpstr");
	}
    public bool mIsCTCard = false;
	public bool isCTCard() {
		if (mJavaClass != null) {
			bool isCT = mJavaClass.CallStatic<bool>("isCT");
			Debug.Log(isCT ? "当前使用的是电信卡":"当前使用的不是电信卡");
			return isCT;
		}

		if (Application.platform == RuntimePlatform.Android) {
			return false;
		}
		return mIsCTCard;
	}
    public bool mIsCMUser = false;
	public bool IsCMUser() {
		if (mJavaClass != null) {
			bool isCM = mJavaClass.CallStatic<bool>("isCMuser");
			Debug.Log(isCM ? "当前使用的是移动卡":"当前使用的不是移动卡");
			return isCM;
		}
		
		if (Application.platform == RuntimePlatform.Android) {
			return false;
		}
		return mIsCMUser;
	}

	/// <summary>
	/// 包含电信的是 "CT", 联通"CU", 移动"CM"
	/// </summary>
	/// <returns><c>true</c>, if CU user was ised, <c>false</c> otherwise.</returns>
	public bool isCUCard() {
		return GetPhoneCardSymbol ()=="CU";
	}


	string phoneCardSymbl;
	/// <summary>
	/// 获取手机卡类型
	/// </summary>
	/// <returns>The phone card symbol.</returns>
	private string GetPhoneCardSymbol() {

		if (!Application.isEditor && string.IsNullOrEmpty (phoneCardSymbl)) {
			if (mJavaClass == null)  return "";
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
					phoneCardSymbl = mJavaClass.CallStatic<string> ("getPcardType", jo);
				}
			}
		}
		return phoneCardSymbl;
	}

    #region PlayInno 相关接口
    /// <summary>
    /// 初始化录屏模块
    /// </summary>
    public void InitPlayRec()
    {
        if (mJavaClass != null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    mJavaClass.CallStatic("initPlayRec", jo);
        }
    }

    /// <summary>
    /// 开始录屏
    /// </summary>
    public void StartPlayRec()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("startPlayRec");
        }
    }

    /// <summary>
    /// 停止录屏
    /// </summary>
    public void StopPlayRec()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("stopPlayRec");
        }
    }

    /// <summary>
    /// 保存录像
    /// </summary>
    public void SavePlayRec()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("savePlayRec");
        }
    }

    /// <summary>
    /// 显示录屏
    /// </summary>
    public void ShowPlayRec()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("showPlayRec");
        }
    }
    #endregion

    internal void StartLargePayment( int chargeId ,string channel="CHANNEL")
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (mJavaClass != null)
            {
                try
                {
                    mJavaClass.CallStatic("doCharge", chargeId, channel);
                }
                catch
                {
                }
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            JavaInterface.self.testSuccess(chargeId);
        }
    }


    internal bool HasLargeCharge()
    {
        if (mJavaClass != null)
        {
            try
            {
                string payTypes = mJavaClass.CallStatic<string>("getPayType");
                return payTypes.Contains("CHANNEL");
            }
            catch
            {
            }
        }
        return Application.platform == RuntimePlatform.WindowsEditor;
    }

    public bool IsSpecialUser
    {
        get
        {
            if (Application.isEditor)
            {
                return this.mIsSpecialUserPC;
            }

            if (mJavaClass != null)
            {
                return mJavaClass.CallStatic<bool>("getBwc");
            }
            return false;
        }
    }
    public bool mIsSpecialUserPC = false;

    public bool MonthlyStatus
    {
        get
        {
            if (Application.isEditor)
            {
                return this.mIsMonthlyStatusPC;
            }

            if (mJavaClass != null)
            {
                return mJavaClass.CallStatic<bool>("getMonthlyStatus");
            }
            return false;
        }
    }
    public bool mIsMonthlyStatusPC = false;

}
