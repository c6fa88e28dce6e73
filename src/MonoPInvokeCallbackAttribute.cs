/*
 * Marker attribute taking a delegate type, whose constructor ignores its argument.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute {
    public MonoPInvokeCallbackAttribute(Type type) {
    }
}
