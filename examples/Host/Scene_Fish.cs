// A scene with the decorative fish: three lanes of four points across, two fish sprites, three
// hidden fish images; and a MyScrollController holding its ScrollRect.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        [Scene("Fish")]
        static void Fish()
        {
            MoveFish f = Make<MoveFish>("Fish");
            for (int lane = 0; lane < 3; lane++)
            {
                Transform[] p = new Transform[4];
                for (int i = 0; i < 4; i++)
                {
                    // Lane and index are joined with no separator, so lane 2, point 1 is named
                    // "Point21".
                    p[i] = new GameObject("Point" + lane + i).transform;
                    p[i].SetParent(f.transform, false);
                    // The position is local to the fish object because SetParent keeps no world
                    // position; x runs -300, -100, 100, 300 and y rises 100 per lane, so lane 2,
                    // point 3 sits at (300, 200, 0).
                    p[i].localPosition = new Vector3(-300 + 200 * i, 100 * lane, 0);
                }
                // Each lane adds one FishPointInfo to the list already on the component, holding
                // its four points from left to right.
                f.fishPoint.Add(new MoveFish.FishPointInfo { point = p });
            }
            f.fishSprite = new[] { Sprite.Create(new Texture2D(60, 30) { name = "fish_a" }, new Rect(0, 0, 60, 30), Vector2.zero), Sprite.Create(new Texture2D(80, 40) { name = "fish_b" }, new Rect(0, 0, 80, 40), Vector2.zero) };
            f.fishImage = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject g = new GameObject("FishImage" + i);
                g.AddComponent<RectTransform>();
                g.transform.SetParent(f.transform, false);
                f.fishImage[i] = g.AddComponent<Image>();
                // Alpha 0 leaves the three images active but unseen.
                f.fishImage[i].color = new Color(1, 1, 1, 0);
            }
            Make<MyScrollController>("MyScroll");
        }
    }
}
