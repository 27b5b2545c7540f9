/*
 * Drives the decorate window. SetPreview fills the data-bound window context with one preview item
 * per decoration icon of a quest. Each item costs zero when the quest triggered the window or the
 * item is already bought; otherwise it costs the configured decor-change coin amount. If a toggle
 * is on after filling, that item becomes current, listeners are told and the begin signal fires.
 * While the window is enabled, the handlers track the selected item and, on finish, fire the
 * finish signal with its name before raising OnPreviewItemFinishSelection.
 */
using Vellaro.UI.DataBind;
using Fentaza.Dreamscapes.Environment;
using Fentaza.Dreamscapes.UI.DataBinding;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using AdvancedInspector;

namespace Fentaza.Dreamscapes.UI
{
	public class DecorateWindowController : MonoBehaviour
	{
		/// <summary>
		/// Empty delegates let these be invoked without null checks.
		/// </summary>
		public Action<DecoratePreviewItemContext> OnPreviewItemSelected = delegate { };
		public Action<bool, DecoratePreviewItemContext> OnPreviewItemFinishSelection = delegate { };

		#region UI Components

		DecorateWindowContext windowContext;

		[HeaderAttribute("UI Objects")]
		[SerializeField]
		private Button buttonConfirm;
		
		public Button ButtonConfirm { get { return buttonConfirm; } }
		
		[SerializeField]
		private Button buttonCancel;
		
		public Button ButtonCancel { get { return buttonCancel; } }

		private ToggleGroup itemsToggleGroup;

		[Inspect]
		[ReadOnly]
		private DecoratePreviewItemContext currentItemContext;

		public DecorateWindowContext WindowContext
		{
			get
			{
				// Resolved once from the data-binding context on this GameObject, which is given
				// the child toggle group at the same time.
				if (windowContext == null)
				{
					windowContext = gameObject.GetContext<DecorateWindowContext>();
					windowContext.ToggleGroup = GetComponentInChildren<ToggleGroup>();
				}
				return windowContext;
			}
		}

		#endregion
		#region Dependencies

		[Inject]
		private DiContainer diContainer;

		/// <summary>
		/// Resolved from the container on every access rather than injected.
		/// </summary>
		private DecorationsManager DecorationsManager { get { return diContainer.Resolve<DecorationsManager>(); } }

		[Inject]
		private GameConfigGetter gameConfigGetter;

		[Inject]
		private PlayerDecorationDataMutator decorationDataMutator;

		[Inject]
		private EnvironmentSignal.DecorateBeginSignal decorateBeginSignal;
		[Inject]
		private EnvironmentSignal.DecorateFinishSignal decorateFinishSignal;
		#endregion

		#region Initialize
		private ToggleGroup ItemsToggleGroup
		{
			get
			{
				if (itemsToggleGroup == null)
				{
					itemsToggleGroup = GetComponentInChildren<ToggleGroup>();
				}
				return itemsToggleGroup;
			}
		}

		public void SetPreview(QuestModel currentQuestModel, bool isTriggeredByQuest, int selectedIndex)
		{
			// Cancel is hidden when a quest triggered the window.
			buttonCancel.gameObject.SetActive(!isTriggeredByQuest);

			// Cleared first so a repeated call replaces the items rather than appending to them.
			WindowContext.PreviewItems.Clear();

			for (int i = 0; i < currentQuestModel.DecorationIcons.Count; i++)
			{
				var item = new DecoratePreviewItemContext();

				var icon = currentQuestModel.DecorationIcons[i];
				item.IconSprite = icon;

				var decorGroup = currentQuestModel.GetMainGroup();
				item.IsPurchased = decorationDataMutator.IsDecorationPurchased(currentQuestModel.QuestId, i);

				// The name key joins the i-th entry's Category and SubCategory with an underscore,
				// so the main group needs at least as many entries as there are icons.
				var text = DecorationsManager.GetLocalizedDecorationName(decorGroup.Value[i].Category + "_" + decorGroup.Value[i].SubCategory);

				item.Id = currentQuestModel.QuestId;
				item.ItemName = text;
				// Example: quest-triggered or already bought gives 0; otherwise it is the misc
				// coin cost from the game config, cast to int.
				item.Price = isTriggeredByQuest || item.IsPurchased ? 0 : ((int)gameConfigGetter.GameConfig_Misc_GetCoinChangeDecor().Value);
				item.PriceText = item.Price.ToString();
				item.Index = i;
				// Only the item at selectedIndex starts switched on; an index outside the icon
				// range leaves all of them off.
				item.BeginAsOn = selectedIndex == i;
				item.IsQuestMode = isTriggeredByQuest;

				WindowContext.PreviewItems.Add(item);
			}

			// If no toggle is on, nothing becomes current and no begin signal fires.
			if (ItemsToggleGroup.ActiveToggles().Any())
			{
				var toggle = ItemsToggleGroup.ActiveToggles().First();
				currentItemContext = toggle.gameObject.GetContext<DecoratePreviewItemContext>();
				OnPreviewItemSelected(currentItemContext);
				decorateBeginSignal.Fire(currentItemContext.ItemName);
			}
		}

		private void OnEnable()
		{
			// Subscriptions are paired with the removals in OnDisable, so disabling and enabling
			// again does not double them.
			WindowContext.OnItemSelected += OnPreviewItemSelectedHandler;
			WindowContext.OnFinishSelection += OnPreviewItemFinishSelectionHandler;
		}
		private void OnDisable()
		{
			WindowContext.OnItemSelected -= OnPreviewItemSelectedHandler;
			WindowContext.OnFinishSelection -= OnPreviewItemFinishSelectionHandler;
		}

		private void OnPreviewItemSelectedHandler(DecoratePreviewItemContext itemcontext)
		{
			currentItemContext = itemcontext;
			OnPreviewItemSelected(itemcontext);
		}

		private void OnPreviewItemFinishSelectionHandler(bool isConfirmed)
		{
			// Uses whichever item SetPreview or the last selection made current, so one must be
			// set before finishing.
			decorateFinishSignal.Fire(currentItemContext.ItemName, isConfirmed);
			OnPreviewItemFinishSelection(isConfirmed, currentItemContext);
		}
		#endregion
	}
}
