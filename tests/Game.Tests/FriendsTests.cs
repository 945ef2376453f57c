using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FriendsTests : GameTest
    {
        [Fact]
        public void ChatRowsFilterGrowAndHoldEmotions()
        {
            Host.Scenes.Persistent();
            ChatMainController.CREATE(Game.Net.HttpManager.instance);
            ChatMessageModel.SetFilterData("darn\nheck");
            ChatItemController template = Host.Scenes.Make<ChatItemController>("ChatRow", new GameObject("ChatList").transform);
            template.gameObject.AddComponent<RectTransform>();
            template.gameObject.SetActive(false);

            ChatItemController text = ChatItemController.CREATE(template.gameObject, ChatItemController.Type.LEFT, "Bo", "oh darn, that spin was a Heck of a ride");
            Assert.Equal("oh ****, that spin was a **** of a ride", text.textMessage.text);
            Assert.True(text.transform.parent == template.transform.parent && text.GetY() == -100000);
            Assert.Equal(100 + 3 * 25, text.GetHeight());
            text.MoveY(-40);
            Assert.Equal(-40, text.GetY());

            ChatItemController emo = ChatItemController.CREATE(template.gameObject, ChatItemController.Type.RIGHT_E, "Me", "3");
            Assert.True(emo.trObject.GetChild(0).name == "Emotion3" && emo.trObject.GetChild(0).gameObject.activeSelf);
            Assert.Equal(100, emo.GetHeight());
        }
    }
}
