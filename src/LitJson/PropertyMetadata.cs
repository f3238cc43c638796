/*
 * Bundles a member's reflection info and type, flagging whether it is a field.
 */
using System;
using System.Reflection;

namespace LitJson
{
    internal struct PropertyMetadata
    {
        public bool IsField;
        public MemberInfo Info;
        public Type Type;
    }
}
