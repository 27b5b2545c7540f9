/*
 * Tutorial hooks for the environment scene that show or hide the decorate confirm button, the main
 * canvas and the edit-mode back button, and switch camera pan and zoom. The first instance becomes
 * a static singleton, and later ones destroy their GameObject. Any call that reaches a
 * non-singleton instance is forwarded to the singleton. Optional dependencies that injection left
 * null are found with FindObjectOfType on first use and then cached.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using SRF;
using Fentaza.Dreamscapes.UI;
using Zenject;
using UnityEngine;

namespace Fentaza.Dreamscapes.Tutorial
{
	public class EnvironmentTutorialActions : MonoBehaviour
	{
		public static EnvironmentTutorialActions Instance { get; private set; }

		[InjectOptional]
		private DecorateWindowController decorateWindowController;
		[InjectOptional]
		private EnvironmentEditModeWindowController environmentEditModeWindowController;
		[Inject]
		private UIEvent uiEvent;
		[InjectOptional]
		private ProCamera2DPanAndZoom pc2dPanAndZoom;

		private void Awake()
		{
			// A later duplicate removes its whole GameObject and leaves Instance pointing at the
			// first one.
			if (Instance != null)
			{
				Destroy(this.gameObject);
				return;
			}

			Instance = this;
		}

		public void ShowDecorateWindowConfirmButton(bool isShow)
		{
			// Calls wired to a duplicate act on the singleton, whose fields were injected and
			// cached.
			if (this != Instance)
			{
				Instance.ShowDecorateWindowConfirmButton(isShow);
				return; 
			}

			if (decorateWindowController == null)
			{
				decorateWindowController = FindObjectOfType<DecorateWindowController>();
			}

			decorateWindowController.ButtonConfirm.gameObject.SetActive(isShow);
		}

		public void ShowEnvironmentUi(bool isShow)
		{
			if (this != Instance)
			{
				Instance.ShowEnvironmentUi(isShow);
				return; 
			}

			uiEvent.TriggerSetMainCanvasVsibility(isShow);
		}

		public void ShowEditModeBackButton(bool isShow)
		{
			if (this != Instance)
			{
				Instance.ShowEditModeBackButton(isShow);
				return;
			}
			
			if (environmentEditModeWindowController == null)
			{
				environmentEditModeWindowController = FindObjectOfType<EnvironmentEditModeWindowController>();
			}
			
			environmentEditModeWindowController.SetBackButtonEnabled(isShow);
		}

		public void SetCameraPanAndZoomEnabled(bool enabled)
		{
			if (this != Instance)
			{
				Instance.SetCameraPanAndZoomEnabled(enabled);
				return;
			}

			if (pc2dPanAndZoom == null)
			{
				pc2dPanAndZoom = FindObjectOfType<ProCamera2DPanAndZoom>();
			}

			pc2dPanAndZoom.enabled = enabled;
		}
	}
}
