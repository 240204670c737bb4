/*
 * Declares a generic delegate returning TResult from four plain arguments and one by-reference
 * argument.
 */
#nullable disable

/// <summary>
/// The built-in Func delegates cannot take ref parameters, so this separate type is needed.
/// </summary>
internal delegate TResult RefArgFunc<T1, T2, T3, T4, T5, TResult>(
  T1 arg1,
  T2 arg2,
  T3 arg3,
  T4 arg4,
  ref T5 arg5);
