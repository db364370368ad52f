// Stand-in for the carrier billing SDK's Java class com.dorteza.PaymentSdkV2.PaymentJoy (not rebuilt).
// doCharge answers unpaid: PAYMENT_FAILED for that chargeId, sent to the JavaInterface object as the SDK's
// PaySDKCallback does. Only a test's own call sets `paid`. The other calls answer from the fields below, which a
// test may set, keep what they were told, and note each call's name in `calls`.
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace com.dorteza.PaymentSdkV2
{
    public class PaymentJoy
    {
        public static bool paid = false;
        public static string cardType = "CM";
        public static string price = "30";
        public static string payTypes = "SMS";
        public static bool specialUser = false;
        public static bool monthlyStatus = false;
        public static bool musicOn = true;
        public static string about = "about";
        public static string help = "help";
        public static bool moreGame = false;
        public static bool internet = true;

        public static List<string> calls = new List<string>();
        public static AndroidJavaObject activity;
        public static bool mobileNet;
        public static bool recording;
        public static int chargeId;
        public static string channel;

        public static void onCreate(AndroidJavaObject context)
        {
            calls.Add("onCreate");
            activity = context;
        }

        public static void initSdk(AndroidJavaObject context)
        {
            calls.Add("initSdk");
        }

        public static void initOperator(AndroidJavaObject context)
        {
            calls.Add("initOperator");
        }

        public static void doCharge(int id)
        {
            doCharge(id, null);
        }

        public static void doCharge(int id, string payChannel)
        {
            calls.Add("doCharge");
            chargeId = id;
            channel = payChannel;
            int result = paid ? 1 : 2; // PAYMENT_SUCCESS : PAYMENT_FAILED
            UnityPlayer.UnitySendMessage("JavaInterface", "OnPayResult", result + "_" + id + "_0");
        }

        public static string getprice()
        {
            return price;
        }

        public static bool isCMuser()
        {
            return cardType == "CM";
        }

        public static bool isCT()
        {
            return cardType == "CT";
        }

        public static string getPcardType(AndroidJavaObject context)
        {
            return cardType;
        }

        public static bool IsHaveInternet(AndroidJavaObject context)
        {
            return internet;
        }

        public static void setMobileNet(AndroidJavaObject context, bool isOpen)
        {
            mobileNet = isOpen;
        }

        public static void pause(AndroidJavaObject context)
        {
            calls.Add("pause");
        }

        public static void exitGame(AndroidJavaObject context)
        {
            calls.Add("exitGame");
        }

        public static bool haveMoreGame()
        {
            return moreGame;
        }

        public static void startMoreGame(AndroidJavaObject context)
        {
            calls.Add("startMoreGame");
        }

        public static bool isMusicon()
        {
            return musicOn;
        }

        public static string getaboutstr()
        {
            return about;
        }

        public static string gethelpstr()
        {
            return help;
        }

        public static string getPayType()
        {
            return payTypes;
        }

        public static bool getBwc()
        {
            return specialUser;
        }

        public static bool getMonthlyStatus()
        {
            return monthlyStatus;
        }

        public static void initPlayRec(AndroidJavaObject context)
        {
            calls.Add("initPlayRec");
        }

        public static void startPlayRec()
        {
            recording = true;
        }

        public static void stopPlayRec()
        {
            recording = false;
        }

        public static void savePlayRec()
        {
            calls.Add("savePlayRec");
        }

        public static void showPlayRec()
        {
            calls.Add("showPlayRec");
        }
    }
}
