/*
 * Enumerates JSON value kinds; None is first, so it is the default.
 */
using System;


namespace LitJson
{
public enum JsonType {
        None,
	
        Object,
        Array,
        String,
        Int,
        Long,
        Single,
        Double,
        Boolean
    }
}
