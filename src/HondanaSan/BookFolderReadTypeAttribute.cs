/*
 * Marks a class or struct with the item types it reads. Of the constructor's arguments, it keeps
 * only the types derived from BaseBookItems, in their order.
 */
using System;
using System.Collections.Generic;

namespace HondanaSan;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public class BookFolderReadTypeAttribute : Attribute
{
    public Type[] types;

    public BookFolderReadTypeAttribute(params Type[] candidates)
    {
        List<Type> accepted = new List<Type>();
        foreach (Type type in candidates)
        {
            if (type.IsSubclassOf(typeof(BaseBookItems)))
            {
                accepted.Add(type);
            }
        }

        types = accepted.ToArray();
    }
}
