using System.Linq;
using NewInGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZALDAREX.Casino;

namespace Game.Tests
{
    public class SlotTests : GameTest
    {
        const string Win = "[[\"M1\",\"M1\",\"M1\",\"F5\",\"F6\"],[\"F5\",\"F6\",\"F7\",\"F8\",\"M2\"],[\"F6\",\"F7\",\"F8\",\"M2\",\"M3\"]]";

        protected static SlotManager Open(string scene)
        {
            SV.MY_INFO.id = "slots" + scene;
            Server.users.Remove(SV.MY_INFO.id);
            Singleton<GlobalGameModel>.Instance.lastBetAmount = 0;
            Server.requests.Clear();
            SceneManager.LoadScene(scene);
            SlotManager m = null;
            Assert.True(Engine.RunUntil(() => (m = Object.FindObjectOfType<SlotManager>()) != null && m.ctrl_pop != null && m.ctrl_pop.view != null, 20f));
            m.SpinMinSec = 0;
            return m;
        }

        protected static void Press(SlotManager m)
        {
            Host.Program.Call("SlotController.OnBtnSpin_Down");
            Host.Program.Call("SlotController.OnBtnSpin_Up");
            Assert.True(Engine.RunUntil(() => m.actCommon.GetStep != StepActionType.Ready, 2f), "no spin");
            Idle(m);
        }

        protected static void Idle(SlotManager m)
        {
            Assert.True(Engine.RunUntil(() => m.actCommon.GetStep == StepActionType.Ready || m.actCommon.GetStep == StepActionType.PayLine, 60f), "spin did not end: " + m.actCommon.GetStep);
        }

        protected static string Shown(SlotManager m, int x, int y)
        {
            return m.resultSymbols[m.reelSetSize.y * x + y].sprite.name;
        }

        protected static int Spins()
        {
            return Server.requests.Count(r => (string)r["msgid"] == "50040");
        }

        [Theory]
        [InlineData("t11", "$100", "$500", "$1,000")]
        [InlineData("t13", "$100", "$500", "$1,000")]
        [InlineData("t14", "$ 100", "$ 500", "$ 1,000")]
        public void SpinShowsTheResultAndTheButtonsWork(string scene, string low, string mid, string max)
        {
            SlotManager m = Open(scene);
            Server.options["matrix"] = Win;
            Press(m);
            Assert.Equal("M1 M1 M1 F5 F8 M3", string.Join(" ", Shown(m, 0, 0), Shown(m, 1, 0), Shown(m, 2, 0), Shown(m, 3, 0), Shown(m, 3, 1), Shown(m, 4, 2)));
            Assert.Equal("0-0-0", m.actCommon.payLine.txtLines.text);
            Assert.Equal("$300", m.ctrl.txtWinCoin.text);
            Assert.Equal(Server.users[SV.MY_INFO.id].coin, LobbySystemManager.instance.headerCoin);
            Press(m);
            Assert.Equal(2, Spins());
            Assert.Equal(low, m.ctrl.txtTotalBet.text);
            Host.Program.Call("SlotController.BetButtonPlus");
            Assert.Equal(mid, m.ctrl.txtTotalBet.text);
            Host.Program.Call("SlotController.BetButtonMax");
            Assert.Equal(max, m.ctrl.txtTotalBet.text);
            Host.Program.Call("SlotController.BetButtonMinus");
            Assert.Equal(mid, m.ctrl.txtTotalBet.text);
            Host.Program.Call("SlotController.OnBtn_InfoPopUp");
            Assert.False(m.ctrl.btnSpin.interactable);
            Assert.True(m.ctrl.popup_ThemeInfo.gameObject.activeSelf);
            Host.Program.Call("SlotController.OnBtn_InfoPopUp");
            Assert.True(m.ctrl.btnSpin.interactable);
        }
    }
}
