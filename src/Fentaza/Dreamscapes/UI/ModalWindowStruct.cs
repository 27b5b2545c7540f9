using System;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// Settings row of one modal id: its layout, the terms of its title and buttons, and for
    /// notifications the actor portrait and the lifetime in seconds (0 stays until closed).
    /// </summary>
    [Serializable]
    public struct ModalWindowStruct
    {
        public string id;
        public EnumModalType modalType;
        public string title;
        public string yesButtonString;
        public string noButtonString;
        public string imageActorName;
        public ActorExpression imageActorExpression;
        public float lifetime;
    }
}
