/*
 * Empty attribute class with no members, so it only marks whatever it is applied to.
 */
namespace SELLAFEN
{
    using System;

    public class CloneIgnore : Attribute
    {


    }
}
