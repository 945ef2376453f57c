using System.Linq;
using Facebook.Unity;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SampleTests : GameTest
    {
        /// <summary>
        /// Unity applies LoadScene on a later frame, so the scene is stepped before its objects are
        /// looked up.
        /// </summary>
        static void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            Engine.Step();
            Engine.Step();
        }

        static Camera Cam(string name) { return GameObject.Find(name).GetComponent<Camera>(); }

        [Fact]
        public void CameraFitsA2To1AndA4To3Screen()
        {
            // On a 2:1 screen the expected viewport is centred: 0.058 left margin, plus width
            // 0.884, plus 0.058 on the right makes 1.0.
            Screen.width = 2000; Screen.height = 1000;
            Load("Camera Wide");
            Camera main = Cam("Main Camera"), slot = Cam("Slot Camera");
            Assert.Equal(1.156, main.orthographicSize, 3);
            Assert.Equal(0.058, main.rect.x, 3);
            Assert.Equal(0.884, main.rect.width, 3);
            Assert.StartsWith("1.15", Host.Program.Call("Camera.get_orthographicSize"));
            Assert.Contains("Main Camera [size=1.156 rect=(x:0.06, y:0.00, width:0.88, height:1.00)]", Engine.Dump());
            Assert.Equal(Color.black, slot.backgroundColor);
            Assert.Null(slot.GetComponent<CameraWideController>());

            // Reloaded at 4:3, the camera keeps size 1 and the full rect, and one background
            // controller exists.
            Screen.width = 1024; Screen.height = 768;
            Load("Camera Wide");
            main = Cam("Main Camera");
            Assert.Equal(1f, main.orthographicSize);
            Assert.Equal(new Rect(0, 0, 1, 1), main.rect);
            Assert.Single(Object.FindObjectsOfType<CameraWideBackgroundController>());
        }

        [Fact]
        public void AFishIsSentAcrossFadedAndFreed()
        {
            // A fixed seed makes the chosen fish and its side repeatable.
            Random.InitState(5);
            Load("Fish");
            Engine.RunFor(2.1f);
            Image fish = Object.FindObjectOfType<MoveFish>().fishImage.Single(i => i.color.a > 0);
            Assert.NotNull(fish.sprite);
            // The fish crosses to the other side: starting at x=120 gives end -300, starting at
            // x=-80 gives end 300.
            float end = -300 * System.Math.Sign(fish.rectTransform.localPosition.x);
            Assert.True(Engine.RunUntil(() => fish.rectTransform.localPosition.x == end, 25f));
            Engine.RunFor(0.5f);
            Assert.True(fish.color.a < 1);
            Assert.Contains($"{fish.name} [pos=({end:F1}, ", Engine.Dump());
            Assert.Contains("alpha=0.", Engine.Dump());
        }

        [Fact]
        public void TweenSamplesMoveOnTheEngineClock()
        {
            Load("Basics");
            Basics b = Object.FindObjectOfType<Basics>();
            // After 0.5 s cubeA is mid-tween, and cubeB is at the same point.
            Engine.RunFor(0.5f);
            Assert.InRange(b.cubeA.position.x, -1.7f, -1.3f);
            Assert.Equal(b.cubeA.position, b.cubeB.position);
            Assert.Contains("cubeA [pos=" + b.cubeA.localPosition + "]", Engine.Dump());

            Load("Sequences");
            Transform t = Object.FindObjectOfType<Sequences>().target;
            Engine.RunFor(1f);
            Assert.InRange(t.position.x, 2.7f, 3.3f);
            Assert.Equal(2f, t.position.y, 2);
            Engine.RunFor(1f);
            Assert.Equal(4f, t.position.x, 1);
            Assert.Equal(0.2f, t.localScale.y, 1);
        }

        [Fact]
        public void SampleMenuButtonsReachTheSdk()
        {
            Load("Facebook Example");
            FB.LogInWithReadPermissions();
            // Kept so the press is shown to replace the token.
            string token = AccessToken.CurrentAccessToken.TokenString;
            Host.Program.Call("MenuBase.Press", "Refresh", "Access", "Token");
            Engine.Step();
            Assert.NotEqual(token, AccessToken.CurrentAccessToken.TokenString);
            Assert.StartsWith("Success", LogView.Lines.Last());

            Host.Program.Call("MenuBase.Press", "Log FB App Event");
            Engine.Step();
            Assert.Equal("Clicked 'Log AppEvent' button", FB.StandIn.AppEvents.Last().Value[AppEventParameterName.Description]);
            Assert.Contains("facebook.com/analytics", LogView.Lines.Last());

            // Each of the two link presses adds exactly one log line.
            int n = LogView.Lines.Count;
            MenuBase.Press("Get App Link");
            MenuBase.Press("Fetch Deferred App Link");
            Engine.Step();
            Assert.Equal(n + 2, LogView.Lines.Count);
            // off mobile the deferred link button is not drawn: its press is gone with the frame
            Application.platform = RuntimePlatform.WindowsPlayer;
            MenuBase.Press("Fetch Deferred App Link");
            Engine.Step();
            Application.platform = RuntimePlatform.Android;
            Engine.Step();
            Assert.Equal(n + 2, LogView.Lines.Count);
        }
    }
}
