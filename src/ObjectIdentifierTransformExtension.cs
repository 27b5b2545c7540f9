/*
 * Finds ObjectIdentifier components on a transform, and optionally its children, by identifier
 * string and type. The type GameObject matches an identifier whose component field is null. Any
 * other type matches an identifier whose component is that type, a subclass of it, or a base class
 * of it. GetComponentByObjectID and GetGameObjectByID wrap GetObjectIdentifier and return null
 * when nothing matches.
 */
using System;
using System.Linq;
using Fentaza.ObjectIdentifier;
using UnityEngine;

public static class ObjectIdentifierTransformExtension
{
    public static ObjectIdentifier GetObjectIdentifierByType (this Transform transform, Type type)
    {
        var ids = transform.GetComponents<ObjectIdentifier>();

        if (ids != null && ids.Length > 0)
        {
            ObjectIdentifier toReturn = null;
            
            // Searches only this transform's own components and returns the first match in
            // component order.
            if (type.Equals (typeof (GameObject)))
                toReturn = ids.ToList ().Find (x => x.component == null);
            else
                toReturn = ids.ToList().Find(x => x.component != null && TypeEqualsIncludeSubClass(x.component.GetType(), type));

            if (toReturn != null)
                return toReturn;
        }

        return null;
    }
    
    public static ObjectIdentifier GetObjectIdentifier (this Transform transform, string id, Type type, bool includeChildren = true)
    {
        ObjectIdentifier[] ids = null;

        if (includeChildren)
        {
            // Passing true includes inactive children, and the search also covers this transform
            // itself; when ids repeat, the first match in hierarchy order wins.
            ids = transform.GetComponentsInChildren<ObjectIdentifier> ( true );
        }
        else
        {
            ids = transform.GetComponents<ObjectIdentifier>();
        }

        if (ids != null && ids.Length > 0)
        {
            ObjectIdentifier toReturn = null;
            if (type.Equals (typeof (GameObject)))
                toReturn = ids.ToList ().Find (x => {
                    return x.identifier.Equals(id) && x.component == null;
                });
            else
                toReturn = ids.ToList ().Find (x => x.identifier.Equals(id) && x.component != null && TypeEqualsIncludeSubClass(x.component.GetType(), type));

            if (toReturn != null)
                return toReturn;
        }

        return null;
    }

    public static T GetComponentByObjectID<T>(this Transform transform, string id, bool includeChildren = true) where T : UnityEngine.Object
    {
        var identifier = transform.GetObjectIdentifier(id, typeof (T), includeChildren);

        // Takes T from the identifier's GameObject, which is not necessarily the component field
        // that matched.
        if (identifier != null)
            return identifier.GetComponent<T>();

        return null;
    }

    public static GameObject GetGameObjectByID(this Transform transform, string id, bool includeChildren = true)
    {
        var identifier = transform.GetObjectIdentifier(id, typeof(GameObject), includeChildren);

        if (identifier != null)
            return identifier.gameObject;

        return null;
    }
    
    public static bool TypeEqualsIncludeSubClass(this Type type, Type otherType)
    {
        // Matches in either direction of inheritance. Button derives from Selectable, so a request
        // for Selectable matches a Button entry and a request for Button matches a Selectable
        // entry. IsSubclassOf is false for equal types, which is why the Equals check comes first.
        return type.Equals(otherType) || type.IsSubclassOf(otherType) || otherType.IsSubclassOf(type);
    }
}
