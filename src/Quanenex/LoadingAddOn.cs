/*
 * Extension methods let a UICallback be set up in a chain, each calling a UICallback method by
 * name through reflection and returning the same object; LoadingRandomImage shows one randomly
 * chosen GameObject from its array.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Quanenex
{
    public static class UICallbackExtension
    {
        private static Action onCompleteAction;
        
        public static UICallback OnComplete(this UICallback u , Action action)
        {
            InvokeMethode<UICallback>(u, "AddOnCompleteAction", action);
            return u;
        }

        public static UICallback OnStart(this UICallback u , Action action)
        {
            InvokeMethode<UICallback>(u, "AddOnStartAction", action);
            return u;
        }
        
        public static UICallback OnMiddle(this UICallback u , Action action)
        {
            InvokeMethode<UICallback>(u, "AddOnStartAction", action);
            return u;
        }

        public static void Start(this UICallback u)
        {
            InvokeMethode<UICallback>(u, "StartFunction", null);
        }
        
        
        /// <summary>
        /// Finds an instance method by name, public or not, and passes action as its only argument
        /// when it is non-null, otherwise calls it with none; a missing name makes GetMethod return
        /// null and Invoke throw.
        /// </summary>
        public static void InvokeMethode<T>(this T obj,  string methodName ,Action action = null)
        {
            Type objectType = obj.GetType();
            System.Reflection.MethodInfo method = objectType.GetMethod(methodName, System.Reflection.BindingFlags.Instance| System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if(action!=null){
            method.Invoke(obj, new object[]{action});
            }else{
            method.Invoke(obj, null);
            }
        }
        
    }

    public class LoadingRandomImage : BaseClass
    {

        public GameObject[] LoadingObject;
        public void SetLoadingImage()
        {
            // The int Random.Range excludes its upper bound, so with 3 objects it returns 0, 1 or
            // 2; an empty array gives 0 and the indexing below throws.
            int index = UnityEngine.Random.Range(0, LoadingObject.Length);
            loadLoadingObject(index);

        }

        public void loadLoadingObject(int id)
        {
            for (int i = 0; i < LoadingObject.Length; i++)
            {
                LoadingObject[i].SetActive(false);
            }
            LoadingObject[id].SetActive(true);
        }
    }
}
