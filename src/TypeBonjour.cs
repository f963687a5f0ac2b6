/*
 * Concrete SDK wrapper that adds only an empty constructor to Bonjour_Type_Common.
 */
using UnityEngine;
using MiniJSON;

public class TypeBonjour : Bonjour_Type_Common
{
    public TypeBonjour() {
    }
}
