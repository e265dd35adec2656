/*
 * Binds every value of an enum type on a StrangeIoC cross-context binder; BindEvents returns this
 * so calls chain, and a non-enum T makes Enum.GetValues throw ArgumentException.
 */
using System;
using strange.framework.api;

namespace Assets.Scripts.Helpers
{
    public class CrossContextBinder
    {
        private readonly IBinder crossContextBridge;

        public CrossContextBinder(IBinder crossContextBridge)
        {
            this.crossContextBridge = crossContextBridge;
        }

        public CrossContextBinder BindEvents<T>()
        {
            var values = System.Enum.GetValues(typeof (T));
            foreach (var value in values)
            {
                crossContextBridge.Bind(value);
            }

            return this;
        }
    }
}
