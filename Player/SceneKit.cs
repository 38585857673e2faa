using System;
using UnityEngine;

/// <summary>
/// Small helpers that build scene objects the way the editor's scenes held them: named objects,
/// their components and the inspector values the code needs. No layout, art or level design.
/// </summary>
public static class SceneKit
{
	public static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return (T)go.AddComponent(typeof(T));
	}

	public static T Get<T>(GameObject go) where T : Component
	{
		return (T)go.GetComponent(typeof(T));
	}

	/// <summary>
	/// A visible GUI element of the game's own GUI system, with the rectangle a typed click needs.
	/// </summary>
	public static T Gui<T>(string name, GameObject parent, int x, int y, int w, int h) where T : GuiObject
	{
		T g = Add<T>(Obj(name, parent));
		g.x = x;
		g.y = y;
		g.width = w;
		g.height = h;
		g.visible = true;
		g.color = Color.white;
		g.MouseEnabled = true;
		return g;
	}

	public static GuiLabel Label(string name, GameObject parent, int x, int y, int w, int h, string text)
	{
		GuiLabel l = Gui<GuiLabel>(name, parent, x, y, w, h);
		l.text = text;
		return l;
	}

	/// <summary>
	/// A GuiTexture with a blank placeholder image named after the element.
	/// </summary>
	public static GuiTexture Image(string name, GameObject parent, int x, int y, int w, int h)
	{
		GuiTexture t = Gui<GuiTexture>(name, parent, x, y, w, h);
		t.texture = Blank(name, w, h);
		return t;
	}

	public static Texture2D Blank(string name, int w, int h)
	{
		Texture2D tex = new Texture2D(Math.Max(w, 1), Math.Max(h, 1));
		tex.name = name;
		return tex;
	}

	public static LocalizeText Localize(GuiObject g, StringConsts id)
	{
		LocalizeText lt = Add<LocalizeText>(g.gameObject);
		lt.TextId = id;
		return lt;
	}

	/// <summary>
	/// The root of a GUI tree: GuiParameters and GuiRoot, made before any element under it.
	/// </summary>
	public static GameObject GuiTree(string name, GameObject parent)
	{
		GameObject root = Obj(name, parent, typeof(GuiParameters), typeof(GuiRoot));
		GuiRoot r = Get<GuiRoot>(root);
		r.visible = true;
		r.color = Color.white;
		return root;
	}
}
