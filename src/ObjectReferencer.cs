/*
 * Caches Unity objects in a static dictionary keyed by the type argument, so each type costs at
 * most one scene search and later registrations join the same list.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

public class ObjectReferencer : MonoBehaviour
{
	
	private static Dictionary<Type, List<UnityEngine.Object>> objectsByType = new Dictionary<Type, List<UnityEngine.Object>>();
	
	public static List<T> GetAllObjectsOfType<T> () where T : UnityEngine.Object
	{
		// Only the first request for a type searches the scene; later requests return a copy of
		// the cached list, so objects created afterwards appear only if registered.
		if (!objectsByType.ContainsKey (typeof(T))) {
			objectsByType[typeof(T)] = new List<UnityEngine.Object>(UnityEngine.Object.FindObjectsOfType<T>());
		}
		return objectsByType [typeof(T)].Cast<T>().ToList();
	}
	
	public static void Register<T> (T objectToRegister) where T : UnityEngine.Object
	{
		// Registering an unseen type creates its list, so a later lookup of that type skips the
		// scene search entirely. Duplicates are ignored.
		if (!objectsByType.ContainsKey (typeof(T))) {
			objectsByType[typeof(T)] = new List<UnityEngine.Object>();
		}
        else if (objectsByType[typeof(T)].Contains(objectToRegister))
		{
			return;
		}
		objectsByType [typeof(T)].Add (objectToRegister);
	}
}
