using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 유닛 썸네일을 연결하는 객체
/// 유니티에서 값을 채워넣어서 연결하는 형태
/// </summary>
public class UnitThumbLinker : AutoSingleton<UnitThumbLinker>
{
	public Texture2D[] unitThumbs;

    private Dictionary<string, Texture2D> unitThumbDic = new Dictionary<string, Texture2D>();

	/// <summary>
	/// The map starts empty and is filled in OnStart. A lookup made before then finds no key.
	/// </summary>
	protected override void OnAwake() {
		base.OnAwake();
	}

	protected override void OnStart()
	{
		base.OnStart();
        for (int i = 0; i < unitThumbs.Length; i++)
		{
			if (unitThumbs[i] != null)
			{
				// Keys are texture asset names, so two thumbnails with the same name make Add
				// throw.
				unitThumbDic.Add(unitThumbs[i].name, unitThumbs[i]);
			}
		}
	}

	/// <summary>
	/// 유니트 키를 가지고 통일된 썸네일을 리턴합니다.
	/// </summary>
	public Texture2D GetUnitThumbTexture(string unitKey) {
        if (string.IsNullOrEmpty(unitKey)) {
			Debug.LogError("unitKey is null.");
			return null;
		}

		if (unitThumbDic == null || unitThumbDic.ContainsKey(unitKey) == false) {
			Debug.LogError("unitThumb is not matching");
			return null;
		}

		return unitThumbDic[unitKey];
	}
}
