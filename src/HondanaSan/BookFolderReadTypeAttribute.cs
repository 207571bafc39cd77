using System;
using System.Collections.Generic;

namespace HondanaSan;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public class BookFolderReadTypeAttribute : Attribute
{
    public Type[] types;

    /// <summary>
    /// Keeps only the types that derive from BaseBookItems and silently drops the others. A null
    /// array throws.
    /// </summary>
    public BookFolderReadTypeAttribute(params Type[] t)
    {
        List<Type> list = new List<Type>();
        Type[] array = t;
        foreach (Type type in array)
        {
            if (type.IsSubclassOf(typeof(BaseBookItems)))
            {
                list.Add(type);
            }
        }

        types = list.ToArray();
    }
}
