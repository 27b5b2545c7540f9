/*
 * Serializable record of one saved area object: its name, its transform and child transform, its
 * sprite renderer data and its decoration state, all as surrogates.
 */
using UnityEngine;
using System;
using Fentaza.Dreamscapes.Environment;

namespace Fentaza.Dreamscapes.Environment
{
    [System.Serializable]
    public class GameObjectStructure
    {
        public string Name;
        public UnityTransformSurrogate transform;
        public UnitySpriteRendererSurrogate sprite;
        public UnityTransformSurrogate childTransform;
        public DecorationObjectSurrogate decorationObject;
    }
}
