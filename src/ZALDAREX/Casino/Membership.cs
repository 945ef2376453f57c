/*
 * Displays the VIP membership pages. On enable it shows a loading effect and fetches the VIP info
 * list from the server if none is cached. It then opens on the page for the player's current grade
 * and fills the titles, the per-grade contents, the big card image and the progress toward the
 * next grade. Previous and next clicks move _currentIndex within the list and refresh only the
 * contents, the card and the button visibility. The titles and progress bar are set once per
 * opening. All data is read from HttpResponseManager's res_vip_info and my_common, so
 * vip_info_list must be filled before any page method runs.
 */
using UnityEngine;
using System.Collections;

namespace ZALDAREX.Casino
{
    public class Membership : MonoBehaviour
    {
        public GameObject container;
        public UIToggle tg_help;
        public GameObject go_previousBt;
        public GameObject go_nextBt;

        [Space(5)]
        public UISprite sp_currentGrade;
        public UISprite sp_nextGrade;
        public UIProgressBar pb_bar;
        public UILabel lb_percent;

        [Space(5)]
        public UISprite sp_bcImage;
        public UILabel[] lb_titles;
        public UILabel[] lb_contents;

        /// <summary>
        /// Zero-based index into vip_info_list of the page being shown; it also decides which
        /// navigation buttons are visible.
        /// </summary>
        int _currentIndex;

        void OnEnable()
        {
            // Resets to the first page before loading; OpenMembership overwrites this with the
            // player's grade when that grade parses.
            _currentIndex = 0;
            // Started by name on every enable, and OnDisable's StopAllCoroutines ends it if the
            // popup closes while the request is still running.
            StartCoroutine("OpenMembership");
        }

        /// <summary>
        /// Hides the container and stops loading so that reopening starts from a hidden screen and
        /// the first page; the loading effect a stopped opening leaves on is put off.
        /// </summary>
        void OnDisable()
        {
            ZALDAREXTools.SetActive(container, false);
            tg_help.value = false;
            StopAllCoroutines();
            LobbySystemManager.instance.SetActiveLoadingEffect(false, string.Empty);
        }

        IEnumerator OpenMembership()
        {
            LobbySystemManager.instance.SetActiveLoadingEffect(true, string.Empty);
            // Keeps the container hidden while data loads, so a page from an earlier opening never
            // shows with old values.
            ZALDAREXTools.SetActive(container, false);

            // Requests the VIP list only when none is stored yet; later openings reuse the stored
            // list without waiting.
            if (HttpResponseManager.instance.res_vip_info.vip_info_list == null)
            {
                yield return Http_Login.IE_Req_VIP_Info();
            }
            int result = 0; // Vip grade. it must be integer.
            // Drops the first character of the grade string and parses the rest as a one-based
            // grade, so a remainder of "3" gives index 2. If parsing fails, the index stays 0 and
            // the first page shows.
            if (int.TryParse(HttpResponseManager.instance.my_common.vip_info.vip_grade.Remove(0, 1), out result))
            {
                _currentIndex = result - 1;
            }

            SetInfo();
            SetActiveButtons();

            ZALDAREXTools.SetActive(container, true);
            LobbySystemManager.instance.SetActiveLoadingEffect(false, string.Empty);
        }

        public void OnPreviousClick()
        {
            if (_currentIndex > 0)
            {
                _currentIndex--;
                SetActiveButtons(); SetContents(_currentIndex);
                SetBigCardImage(_currentIndex);
            }
        }

        public void OnNextClick()
        {
            // The upper bound is the last list index, the same limit at which SetActiveButtons
            // hides the next button.
            if (_currentIndex < HttpResponseManager.instance.res_vip_info.vip_info_list.Count - 1)
            {
                _currentIndex++;
                SetActiveButtons(); SetContents(_currentIndex);
                SetBigCardImage(_currentIndex);
            }
        }

        /// <summary>
        /// Set the membership information.
        /// </summary>
        void SetInfo()
        {
            SetTitle();
            SetContents(_currentIndex);
            SetBigCardImage(_currentIndex);
            SetProgressBar();
        }

        void SetBigCardImage(int index)
        {
            // The sprite name is derived from that grade's membership text, so index must lie
            // within vip_info_list.
            sp_bcImage.spriteName = LobbyHelper.GetGradeBigCardName(HttpResponseManager.instance.res_vip_info.vip_info_list[index].membership);
        }

        void SetTitle()
        {
            // The loop follows the server's title count, so lb_titles needs at least that many
            // labels.
            for (int i = 0; i < HttpResponseManager.instance.res_vip_info.vip_info_title.Count; i++)
            {
                lb_titles[i].text = HttpResponseManager.instance.res_vip_info.vip_info_title[i];
            }
        }

        void SetProgressBar()
        {
            sp_currentGrade.spriteName = LobbyHelper.GetGradeBigCardName(HttpResponseManager.instance.my_common.vip_info.vip_name);
            sp_nextGrade.spriteName = LobbyHelper.GetGradeBigCardName(HttpResponseManager.instance.my_common.vip_info.vip_name_next);
            // vip_per is treated as a percentage and scaled to the bar's 0 to 1 range; for
            // example, 45 becomes 0.45.
            pb_bar.value = HttpResponseManager.instance.my_common.vip_info.vip_per * 0.01f;
            // Shows the current points over the sum of vip_now and vip_next; for example, 300 and
            // 200 give "300/500".
            lb_percent.text = HttpResponseManager.instance.my_common.vip_info.vip_now + "/" +
                              (HttpResponseManager.instance.my_common.vip_info.vip_now + HttpResponseManager.instance.my_common.vip_info.vip_next);
        }

        void SetContents(int index)
        {
            // Fills six fixed labels in order, so lb_contents must hold at least six entries.
            lb_contents[0].text = HttpResponseManager.instance.res_vip_info.vip_info_list[index].membership;
            lb_contents[1].text = HttpResponseManager.instance.res_vip_info.vip_info_list[index].total_point;
            lb_contents[2].text = HttpResponseManager.instance.res_vip_info.vip_info_list[index].per_addcoin;
            lb_contents[3].text = HttpResponseManager.instance.res_vip_info.vip_info_list[index].per_daily_reward;
            lb_contents[4].text = HttpResponseManager.instance.res_vip_info.vip_info_list[index].friend_gift;
            lb_contents[5].text = HttpResponseManager.instance.res_vip_info.vip_info_list[index].bonanza_coin;
        }

        public void SetActiveButtons()
        {
            if (_currentIndex == 0)
            {
                ZALDAREXTools.SetActive(go_previousBt, false);
            }
            else
            {
                ZALDAREXTools.SetActive(go_previousBt, true);
            }

            // Using >= also hides next when the list is empty, because Count - 1 is -1 and index 0
            // exceeds it.
            if (_currentIndex >= HttpResponseManager.instance.res_vip_info.vip_info_list.Count - 1)
            {
                ZALDAREXTools.SetActive(go_nextBt, false);
            }
            else
            {
                ZALDAREXTools.SetActive(go_nextBt, true);
            }
        }
    }
}
