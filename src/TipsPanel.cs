using UnityEngine;
using UnityEngine.UI;

namespace DigitalColoring
{
    /// <summary>
    /// Tells the player that a reward video failed to load; a TipsPanelClose event hides it.
    /// </summary>
    public class TipsPanel : MonoBehaviour
    {
        private void Start()
        {
            GlobalControl.Instance.AddListener(MethodName.TipsPanelClose, Close);
        }

        private void Close(params object[] objs)
        {
            gameObject.SetActive(false);
        }

        public void ShowRewardVideoFailsToLoad_Normal(bool isSignIn)
        {
            Show(isSignIn ? "RewardVideoFailsToLoad_SignIn" : "RewardVideoFailsToLoad");
        }

        /// <summary>
        /// The item stays playable for this run although no video was seen; the next puzzle is
        /// then played as after a real unlock.
        /// </summary>
        public void ShowRewardVideoFailsToLoad_UnlockTextureItem(ShowRewardVideoEventsName eventsName)
        {
            Show("RewardVideoFailsToLoad_Unlock");
            GlobalControl.Instance.FakeUnlock();
            if (eventsName == ShowRewardVideoEventsName.CompletedPanelNextPuzzle)
            {
                GlobalControl.Instance.SendEvent(MethodName.CompletedPanelGoBack);
                (GlobalControl.Instance.GetUseUnlockTextureItem() as TextureItem).PlayGame();
            }
        }

        private void Show(string primaryKey)
        {
            gameObject.SetActive(true);
            GetComponentInChildren<Text>().text = GlobalControl.Instance.GetLocalizationContent(primaryKey);
        }
    }
}
