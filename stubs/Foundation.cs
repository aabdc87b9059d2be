// Stand-in for Xamarin.iOS Foundation (not served by any registry, cannot run here): the members src/ uses.
using System;

namespace Foundation
{
    public class NSObject
    {
    }

    public class NSSet
    {
        readonly NSObject[] objects;

        public NSSet(params NSObject[] objects)
        {
            this.objects = objects;
        }

        public NSObject AnyObject { get { return objects.Length > 0 ? objects[0] : null; } }
    }

    /// <summary>Marks a field that must not keep its object alive; the stand-in only carries the mark.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class WeakAttribute : Attribute
    {
    }
}
