/*
 * Declares an empty generic class with five type parameters and no members.
 */
using System;

public class Action<T1, T2, T3, T4, T5> 
{
}
