/*
 * Provides lazily created shared UI settings. On first access it sizes buttons from the smaller
 * screen side, sizes a banner when BannerShow is set, and loads every asset under
 * Resources/Images/Interface/UI into a name-keyed table served by GetTexture. Reinit rebuilds all
 * of it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Interface {
	protected Dictionary<string, Texture2D> textures;
	
	/// <summary>
	/// Read only in the constructor, so a change takes effect on first access or after the next
	/// Reinit.
	/// </summary>
	public static bool BannerShow = false;
	
	private static Interface instance;
	
	public float _defaultButtonSizeX;
	public float _defaultButtonSizeY;
	
	public float _bannerSizeX;
	public float _bannerSizeY;
	
	private Interface() {
		// Could come on mobile different resolutions
		// We do not want to disturb ratio
		float value = Mathf.Min(Screen.width, Screen.height);
			
		_defaultButtonSizeX = value / 8;
		_defaultButtonSizeY = value / 8; 
		
		// Define banner size
		if (BannerShow) {
			_bannerSizeX = Screen.width;
			_bannerSizeY = value * 50 / 320;
		}
		
		textures = new Dictionary<string, Texture2D>();
		
		LoadResources();
	}
	
	private static Interface Instance {
		get {
			if (instance == null)
				return instance = new Interface();
			else
				return instance;
		}
	}
	
	public static float defaultButtonSizeX {
		get {
			return Instance._defaultButtonSizeX;
		}
	}
	
	public static float defaultButtonSizeY {
		get {
			return Instance._defaultButtonSizeY;
		}
	}
	
	public static float bannerSizeX {
		get {
			return Instance._bannerSizeX;
		}
	}
	
	public static float bannerSizeY {
		get {
			return Instance._bannerSizeY;
		}
	}
	
	public static void Reinit() {
		instance = new Interface();
	}
	
	private void LoadResources() {
		// Each asset is cast to Texture2D and added by name, so a non-texture asset or two assets
		// with the same name make construction throw.
		Object[] obj = Resources.LoadAll("Images/Interface/UI");
		
		foreach (Object o in obj) {
			textures.Add(o.name, (Texture2D)o);
		}
	}
	
	public static Texture2D GetTexture(string name) {
		// The Dictionary indexer throws KeyNotFoundException for an unknown name.
		return Instance.textures[name];
	}
}
