// Stand-in for the UnityScript runtime (UnityScript.Lang.dll) helpers behind decompiled
// `for (x in list)` loops: GetEnumerator walks a list by index (so the loop body may change the
// list), Update writes the loop variable back into the list slot it came from when it is a
// changed value-type element (references need no write-back).
using System.Collections;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj)
        {
            return new ListEnumerator((IList)obj);
        }

        public static void Update(IEnumerator e, object newValue)
        {
            ((ListEnumerator)e).Set(newValue);
        }

        sealed class ListEnumerator : IEnumerator
        {
            readonly IList mList;
            int mIndex = -1;
            public ListEnumerator(IList list) { mList = list; }
            public object Current { get { return mList[mIndex]; } }
            public bool MoveNext() { return ++mIndex < mList.Count; }
            public void Reset() { mIndex = -1; }

            public void Set(object value)
            {
                if (value != null && value.GetType().IsValueType && mIndex < mList.Count && !Equals(mList[mIndex], value))
                    mList[mIndex] = value;
            }
        }
    }
}
