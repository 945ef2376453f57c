// The video poker scene: its manager, sound manager and the table's widgets (5 cards, 10 pay table rows
// in 5 bet level columns, 6 last gamble cards, Draw hidden beside Deal), with the lobby (its header,
// popups and notice bar) that the lobby leaves, made first if missing.
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZALDAREX.Casino;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>What the lobby does to enter a table: game init, the table's rules, then the scene.</summary>
        public static IEnumerator EnterVideoPoker(int rule)
        {
            // Sends the game-init request, then polls once per frame until isGameInitLoaded is
            // set; nothing else ends this wait.
            Http_VideoPoker.REQ_GAME_INT();
            while (!Http_VideoPoker.isGameInitLoaded)
                yield return null;
            // The coroutine waits on the rule request before the scene loads; typed as "call
            // Scenes.EnterVideoPoker 1", Program.Call starts the returned IEnumerator on
            // HttpManager.instance, because the method is static.
            yield return VideoPokerManager.Req_Game_Scene(rule);
            SceneManager.LoadScene("Video Poker");
        }

        [Scene("Video Poker")]
        static void VideoPoker()
        {
            // Builds the lobby first when it is missing, so LobbySystemManager.instance is set for
            // the header calls below.
            Lobby();
            LobbySystemManager.instance.SetHeaderCoin(0);
            LobbySystemManager.instance.SetHeaderDiamond(0);
            LobbySystemManager.instance.SetHeaderLevel(0);
            Make<VideoPokerSoundManager>("VideoPokerSoundManager");
            VideoPokerUIManager ui = Make<VideoPokerUIManager>("VideoPokerUI", null, u =>
            {
                Transform t = u.transform;
                // Five children, "card0" to "card4", are each filled by Card with a main sprite
                // and a hidden effect.
                u.mySprites.card = Many<Transform>(t, "card", 5).Select(Card).ToArray();
                u.mySprites.gambleCard.sp_mainCard.transform.SetParent(u.gambleWindow.transform, false);
                u.mySprites.gambleCard.sp_mainCard.gameObject.AddComponent<Animator>();
                u.mySprites.gambleLastCards = Many<Transform>(u.gambleWindow.transform, "lastCard", 6).Select(Card).ToArray();
                u.mySprites.payTableHighighlight = Many<UISprite>(t, "highlight", 10);
                u.mySprites.backLine = Many<UISprite>(t, "backLine", 9);
                foreach (UISprite s in u.mySprites.backLine)
                    s.gameObject.SetActive(false);
                u.myLabels.paytable.pName = Many<UILabel>(t, "payName", 10);
                u.myLabels.paytable.count = Many<UILabel>(t, "payCount", 10);
                // Five columns, "payLevel0" to "payLevel4", each hold ten labels, "pay0" to
                // "pay9", matching the ten pay names and counts.
                u.myLabels.paytable.payTableBetLevels = Many<Transform>(t, "payLevel", 5).Select(c => new VideoPokerUIManager.BetLevelColumn { betLevel = Many<UILabel>(c, "pay", 10) }).ToArray();
                // Each name gives one child with no index, such as "deal"; the order fixes the
                // indices, so foot[7] is the draw button hidden below.
                u.myButtons.foot = new[] { "handsMinus", "handsPlus", "coinMinus", "coinPlus", "gamble", "betMax", "deal", "draw" }.Select(n => Many<UIButton>(t, n, 1)[0]).ToArray();
                u.myButtons.betLevel = Many<UIButton>(t, "betLevel", 5);
                u.myButtons.hold = Many<UIButton>(t, "hold", 5);
                u.myButtons.speed = Many<UIButton>(u.handSpeedPopUp.transform, "speed", 4);
                u.myButtons.gambleSelect = Many<UIButton>(u.gambleWindow.transform, "gamble", 6);
                foreach (GameObject g in new[] { u.myButtons.foot[7].gameObject, u.mySprites.gambleCard.effect, u.gambleWindow, u.maxBetPopup, u.handSpeedPopUp, u.shuffleNoti, u.gambleWin, u.gambleLose, u.betLevelPopUpList.container, u.myLabels.mainResult.gameObject })
                    g.SetActive(false);
            });
            // The manager is made after the UI manager, so its setup callback can hand it the
            // finished ui.
            Make<VideoPokerManager>("VideoPokerManager", null, m => m.uiManager = ui);
        }

        /// <summary>n children of parent named name0.., each holding a T.</summary>
        static T[] Many<T>(Transform parent, string name, int n) where T : Component
        {
            // With n of 1 the child takes the bare name; otherwise the name gets an index from 0,
            // so "hold" with 5 gives "hold0" to "hold4".
            return Enumerable.Range(0, n).Select(i =>
            {
                GameObject g = new GameObject(n == 1 ? name : name + i);
                g.transform.SetParent(parent, false);
                // A GameObject always has exactly one Transform, so for T = Transform the existing
                // one is returned rather than added; the cast through Component lets it pass as T.
                return typeof(T) == typeof(Transform) ? (T)(Component)g.transform : g.AddComponent<T>();
            }).ToArray();
        }

        /// <summary>
        /// Builds one card: a child "sp_mainCard" with a UISprite and an Animator, and beneath it
        /// an "effect" object that starts hidden.
        /// </summary>
        static VideoPokerUIManager.Card Card(Transform parent)
        {
            UISprite s = Many<UISprite>(parent, "sp_mainCard", 1)[0];
            s.gameObject.AddComponent<Animator>();
            GameObject effect = Many<Transform>(s.transform, "effect", 1)[0].gameObject;
            effect.SetActive(false);
            return new VideoPokerUIManager.Card { sp_mainCard = s, effect = effect };
        }
    }
}
