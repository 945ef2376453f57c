/*
 * Serializable inspector holder for the roulette's hole buttons and Spine animations, whose arrays
 * Roulette indexes by hole.
 */
using System;
using Spine.Unity;
using UnityEngine;

[Serializable]
public class RouletteGame
{
    public UIButton[] bt_holes;
    public SkeletonAnimation spine_light;
    public SkeletonAnimation spine_character;
    public SkeletonAnimation[] spine_knives;
    public SkeletonAnimation[] spine_holeLights;
}
