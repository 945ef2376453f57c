/*
 * Builds one chat row from a prefab and sizes it for its message. CREATE clones the prefab under
 * the prefab's parent, parks it far below view, activates it and runs Init. Init fills the name
 * and filtered text, attaches an emoticon for the emoji types, then grows the height for bubble
 * types. Callers then stack rows with GetHeight, GetY and MoveY.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatItemController : MonoBehaviour
{
	public enum Type
	{
		LEFT,
		RIGHT,
		NOTICE,
		LEFT_E,		// 말풍선 없는 왼쪽 이모지
		RIGHT_E,	// 말풍선 없는 오른쪽 이모지
	}

	public Type type;
	public Text textName;
	public Text textMessage;
	public Transform trObject;
	public RectTransform backgroundRect;
	RectTransform rectTransform;

	void Awake () {
		rectTransform = GetComponent<RectTransform>();
	}

	void Init(Type type, string name, string message)
	{
		this.type = type;
		if(textName != null)
		{
			textName.text = name;
		}

		if(textMessage != null)
		{
			textMessage.text = ChatMessageModel.FilterString(message);
		}

		if (type == Type.LEFT_E || type == Type.RIGHT_E)
		{
			int emoticonID = 0;
			// A message that is not a number attaches no emoticon.
			if (int.TryParse(message, out emoticonID))
			{
				var emoticon = MonoSingleton<ChatMainController>.instance.CreateEmotionObject(emoticonID);
				var tr = emoticon.transform;
				// Scale is saved and restored because assigning parent keeps the world scale,
				// which would change the local one.
				var scale = tr.localScale;
				tr.parent = trObject;
				tr.localScale = scale;
				tr.localPosition = Vector3.zero;
				tr.gameObject.SetActive(true);
			}
		}
		UpdateLayout();
	}

	void UpdateLayout()
	{
		if(this.type == Type.LEFT || this.type == Type.RIGHT)
		{
			TextGenerationSettings settings = textMessage.GetGenerationSettings(textMessage.GetComponent<RectTransform>().rect.size);
			TextGenerator generator = new TextGenerator();
			float lineHeight = generator.GetPreferredHeight("A", settings);
			float textHeight = generator.GetPreferredHeight(textMessage.text, settings);
			// Lines are the text height over one line's height, truncated: 75 over 25 gives 3,
			// adding 50 to the item and its background.
			int lineCount = (int)(textHeight / lineHeight);
			// 측정된 높이 설정.
			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, rectTransform.sizeDelta.y + (lineCount - 1) * 25);
			backgroundRect.sizeDelta = new Vector2(backgroundRect.sizeDelta.x, backgroundRect.sizeDelta.y + (lineCount - 1) * 25);
		}
	}

	public int GetHeight()
	{
		return (int)rectTransform.sizeDelta.y;
	}

	public int GetY()
	{
		return (int)transform.localPosition.y;
	}

	public void MoveY(int y)
	{
		transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
	}

	public static ChatItemController CREATE(GameObject prefab, Type type, string name, string message)
	{
		Transform tr = Object.Instantiate(prefab).transform;
		tr.SetParent(prefab.transform.parent);
		tr.localScale = Vector3.one;
		// Parked at y -100000, out of view, until a caller positions it with MoveY.
		tr.localPosition = new Vector3(prefab.transform.localPosition.x, -100000f, prefab.transform.localPosition.z);
		tr.gameObject.SetActive(true);

		ChatItemController ctrl = tr.gameObject.GetComponent<ChatItemController>();
		ctrl.Init(type, name, message);
		return ctrl;
	}
}
