/*
 * Unity singleton that reads an Apple app number and a developer name from TJSDKBase's SDK config
 * in Start. It wraps native iOS functions for sharing, feedback, a more-games page and a message
 * popup. Each public method simply forwards its arguments to the matching extern function.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace BelviNia.LANLANIA
{
    public class TJNativeiOS :MonoSingleton<TJNativeiOS>
    {
        /// <summary>
        /// apple给app的编号
        /// </summary>
        public int AppleID = 0;
        /// <summary>
        /// app作者名称
        /// </summary>
        public string DeveloperName;


        #region ios 方法
        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="context">分享内容</param>
        /// <param name="url">分享链接</param>
        [DllImport("__Internal", EntryPoint = "nativeShare")]
        private static extern void nativeShare(string context, string url);

        /// <summary>
        /// 调用内置浏览器打开反馈页面
        /// </summary>
        [DllImport("__Internal", EntryPoint = "feedBack")]
        private static extern void feedBack();

        /// <summary>
        /// 调用内置浏览器打开开发者界面
        /// </summary>
        /// <param name="developerName">开发者名字</param>
        [DllImport("__Internal", EntryPoint = "moreGame")]
        private static extern void moreGame(string developerName);

        /// <summary>
        /// 调出弹窗
        /// </summary>
        /// <param name="message">内容</param>
        [DllImport("__Internal", EntryPoint = "showMessage")]
        private static extern void showMessage(string message);
        #endregion

        private void Start()
        {
            // Until Start runs, AppleID stays 0 and DeveloperName stays null. The AppleID entry
            // must be a numeric string, or int.Parse throws.
            AppleID = int.Parse((string)TJSDKBase.Instance.SDKConfig["TJNativeiOS"]["TJNativeiOS"]["AppleID"]);
            DeveloperName = (string)TJSDKBase.Instance.SDKConfig["TJNativeiOS"]["TJNativeiOS"]["DeveloperName"];
        }

        /// <summary>
        /// "__Internal" entry points resolve only in an iOS player build, so calling these wrappers
        /// on any other platform fails at the call.
        /// </summary>
        public void NativeShare(string context, string url)
        {
            nativeShare(context, url);
        }

        public void FeedBack()
        {
            feedBack();
        }

        /// <summary>
        /// This uses its argument, not the DeveloperName field loaded in Start.
        /// </summary>
        public void MoreGame(string developerName)
        {
            moreGame(developerName);
        }

        public void ShowMessage(string message)
        {
            showMessage(message);
        }

    }

}
