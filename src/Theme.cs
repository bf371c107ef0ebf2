/*
 * Seven serializable classes with identical fields: one material for the camera background, four
 * materials named layer1 to layer4, and nine sprite lists for background, objects, patch, holes
 * and flag. The classes share no base class or interface, so code that reads a theme must name the
 * concrete type, and a field added to one class is not added to the others.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Serializable attribute lets Unity store and show these fields in the Inspector when an
/// instance sits in a serialized field of a component or asset.
/// </summary>
[System.Serializable]
public class DefaultTheme
{
    /// <summary>
    /// Each material holds a single reference, which is null if it is left unassigned.
    /// </summary>
    public Material cameraBackground;
    public Material layer1;
    public Material layer2;
    public Material layer3;
    public Material layer4;
    /// <summary>
    /// A list may hold any number of sprites, including none, so code that picks a sprite by index
    /// has to check Count first or it will throw.
    /// </summary>
    public List<Sprite> background;
    public List<Sprite> object1;
    public List<Sprite> object2;
    public List<Sprite> object3;
    public List<Sprite> object4;
    public List<Sprite> patch;
    public List<Sprite> hole1;
    public List<Sprite> hole2;
    public List<Sprite> flag;
}

/// <summary>
/// Same field layout as DefaultTheme, field for field.
/// </summary>
[System.Serializable]
public class UrbanTheme
{
    public Material cameraBackground;
    public Material layer1;
    public Material layer2;
    public Material layer3;
    public Material layer4;
    public List<Sprite> background;
    public List<Sprite> object1;
    public List<Sprite> object2;
    public List<Sprite> object3;
    public List<Sprite> object4;
    public List<Sprite> patch;
    public List<Sprite> hole1;
    public List<Sprite> hole2;
    public List<Sprite> flag;
}
/// <summary>
/// Field layout matches DefaultTheme.
/// </summary>
[System.Serializable]
public class EgyptTheme
{
    public Material cameraBackground;
    public Material layer1;
    public Material layer2;
    public Material layer3;
    public Material layer4;
    public List<Sprite> background;
    public List<Sprite> object1;
    public List<Sprite> object2;
    public List<Sprite> object3;
    public List<Sprite> object4;
    public List<Sprite> patch;
    public List<Sprite> hole1;
    public List<Sprite> hole2;
    public List<Sprite> flag;
}
/// <summary>
/// Field layout matches DefaultTheme.
/// </summary>
[System.Serializable]
public class MexicoTheme
{
    public Material cameraBackground;
    public Material layer1;
    public Material layer2;
    public Material layer3;
    public Material layer4;
    public List<Sprite> background;
    public List<Sprite> object1;
    public List<Sprite> object2;
    public List<Sprite> object3;
    public List<Sprite> object4;
    public List<Sprite> patch;
    public List<Sprite> hole1;
    public List<Sprite> hole2;
    public List<Sprite> flag;
}
/// <summary>
/// Field layout matches DefaultTheme.
/// </summary>
[System.Serializable]
public class AntarcticaTheme
{
    public Material cameraBackground;
    public Material layer1;
    public Material layer2;
    public Material layer3;
    public Material layer4;
    public List<Sprite> background;
    public List<Sprite> object1;
    public List<Sprite> object2;
    public List<Sprite> object3;
    public List<Sprite> object4;
    public List<Sprite> patch;
    public List<Sprite> hole1;
    public List<Sprite> hole2;
    public List<Sprite> flag;
}
/// <summary>
/// Field layout matches DefaultTheme.
/// </summary>
[System.Serializable]
public class MarsTheme
{
    public Material cameraBackground;
    public Material layer1;
    public Material layer2;
    public Material layer3;
    public Material layer4;
    public List<Sprite> background;
    public List<Sprite> object1;
    public List<Sprite> object2;
    public List<Sprite> object3;
    public List<Sprite> object4;
    public List<Sprite> patch;
    public List<Sprite> hole1;
    public List<Sprite> hole2;
    public List<Sprite> flag;
}
/// <summary>
/// Field layout matches DefaultTheme.
/// </summary>
[System.Serializable]
public class JellyTheme
{
    public Material cameraBackground;
    public Material layer1;
    public Material layer2;
    public Material layer3;
    public Material layer4;
    public List<Sprite> background;
    public List<Sprite> object1;
    public List<Sprite> object2;
    public List<Sprite> object3;
    public List<Sprite> object4;
    public List<Sprite> patch;
    public List<Sprite> hole1;
    public List<Sprite> hole2;
    public List<Sprite> flag;
}
