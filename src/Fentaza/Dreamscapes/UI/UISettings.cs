/*
 * ScriptableObject asset holding scene window group entries for UI prefab generation; DataChanged
 * and the inspector button SortChildren have empty bodies, and OnDataChanged is not raised here.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.UI
{
	[System.Serializable]
	[CreateAssetMenu(fileName = "UISettings", menuName = "UI/UISettings")]
	public class UISettings : ScriptableObject, AdvancedInspector.IDataChanged
	{
		[Header("UI Prefab Generation")]
		public List<SceneWindowGroupStruct> sceneWindowGroupStruct;
        
		public event AdvancedInspector.GenericEventHandler OnDataChanged;

		public void DataChanged()
		{
		}

		[AdvancedInspector.Inspect]
		public void SortChildren()
		{
		}
	}

}
