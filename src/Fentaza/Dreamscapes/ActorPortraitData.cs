/*
 * Inspector-editable portrait data for an actor: its Spine setup plus a map from expression to
 * string, with ActorDict mapping string keys to such portraits.
 */
using UnityEngine;
using AdvancedInspector;

namespace Fentaza.Dreamscapes {
    [System.Serializable]
    [AdvancedInspector]
    public class ActorPortraitData {

        [Inspect]
        public SpineStruct spineStruct;
        [Inspect]
        public ExpressionDict expressionDict;

        /// <summary>
        /// Gives expressionDict a new instance instead of leaving it null.
        /// </summary>
        public ActorPortraitData() {
        	this.spineStruct = new SpineStruct();
        	this.expressionDict = new ExpressionDict();
        }

        public ActorPortraitData ( SpineStruct spineStruct, ExpressionDict expressionDict ) {
        	this.spineStruct = spineStruct;
            this.expressionDict = expressionDict;
        }
    }

    [System.Serializable]
    public class ExpressionDict : UDictionary<ActorExpression, string> { }

    [System.Serializable]
    public class ActorDict : UDictionary<string, ActorPortraitData> { }
}
