/*
 * Extension method that searches a transform's whole hierarchy, depth first, for a descendant with
 * a given name.
 */
using UnityEngine;

public static class TransformDeepChildExtension  {
        //Depth-first search
        public static Transform FindDeepChild(this Transform aParent, string aName)
        {
                // Checks the direct children with Find first, then recurses into each child in
                // order; it returns the first match, or null if none is found.
                Transform result = aParent.Find (aName);
                if (result != null) {
                        return result;
                }


                foreach(Transform child in aParent)
                {
                        result = FindDeepChild(child, aName);
                        if (result != null)
                                return result;
                }
                return null;
        }
}
