/*
 * Sets the attached Canvas's world camera to a Camera passed in directly or looked up in the
 * Zenject container by id.
 */
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes
{
	[RequireComponent(typeof(Canvas))]
	public class CanvasCameraAssignHelper : MonoBehaviour
	{

		[SerializeField]
		private string id;

		[Inject]
		DiContainer container;

		Canvas canvas;
		public Canvas Canvas
		{
			get
			{
				if (canvas == null)
				{
					canvas = GetComponent<Canvas>();
				}
				return canvas;
			}
		}

		public void AssignCamera(Camera cam)
		{
			if (Debug.isDebugBuild) Debug.Log("Cam: " + cam);
			Canvas.worldCamera = cam;
		}

		public void AssignCamera(string camId)
		{
			AssignCamera(container.ResolveId<Camera>(camId));
		}

		public void AssignDefaultCamera()
		{
			AssignCamera(id);
		}

		void Start()
		{
			// Skips when no Camera is bound under id, so the default assignment never attempts an
			// unbound lookup.
			if (!container.HasBindingId<Camera>(id))
				return;
			AssignDefaultCamera();
		}
	}
}
