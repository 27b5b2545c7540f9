using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

namespace Dreamscapes.Dialogue.Settings {
	/// <summary>
	/// The dialogue actors: each one's Spine skeleton and the portrait animation of each of its
	/// expressions. As an installer asset of the project context it binds itself, so dialogues and
	/// modals everywhere share it. An actor that is not listed throws.
	/// </summary>
	[CreateAssetMenu(fileName = "Dialogue Settings", menuName = "Dreamscapes/Dialogue Settings")]
	public class DialogueSettings : ScriptableObjectInstaller<DialogueSettings> {

		public ActorDict actorDict = new ActorDict();

		public override void InstallBindings() {
			Container.BindInstance(this);
		}

		public SpineStruct GetActorSpineStruct(string actorId) {
			return actorDict[actorId].spineStruct;
		}

		public string GetActorPortrait(string actorId, ActorExpression actorExpression) {
			return actorDict[actorId].expressionDict[actorExpression];
		}
	}
}
