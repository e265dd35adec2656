/*
 * Defines a marker attribute; its constructor accepts a Type argument but stores nothing.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    // Use this attribute to annotate static methods that are used as callback from native code (iOS and Win) called by the built-in mono
    public MonoPInvokeCallbackAttribute(Type type)
    {}
}
