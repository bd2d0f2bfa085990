/*
 * Splits a response code into one or two codes and caches each result in a static concurrent
 * dictionary keyed by the input string, so a repeated code returns the stored array itself.
 */
namespace Mt.DataModel.Rsponse
{
  using System;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.CompilerServices;

  /// <summary>
  /// 响应码拆分Helper.
  /// </summary>
  public class CodeParseHelper
  {
    #region 内部变量定义
    private static ConcurrentDictionary<string, string[]> defParsedCodes = new ConcurrentDictionary<string, string[]>();
    #endregion

    #region 公共方法
    /// <summary>
    /// 拆分Code为多个Code.
    /// </summary>
    /// <param name="code">code</param>
    /// <returns>多个Code集合</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string[] Parse(string code)
    {
      if (defParsedCodes.TryGetValue(code, out string[] resut))
      {
        return resut;
      }

      string[] res = null;
      string beforen;
      string behindn;
      char[] separator = new char[] { '/' };
      var idx = code.IndexOf('&');
      // Only an '&' after the first character splits the code at it; an '&' at index 0, or no '&',
      // goes to the slash rules.
      if (idx > 0)
      {
        beforen = code.Substring(0, idx);
        behindn = code.Substring(idx + 1);
        var bTag = beforen.Split(separator);
        var bTagBehind = behindn.Split(separator);
        // When both halves hold exactly one '/', each borrows from the other: "A/B&C/D" becomes
        // "A/BD" and "AC/D"; otherwise the halves stay as split.
        if (bTag.Count() == 2 && bTagBehind.Count() == 2)
        {
          beforen = $"{beforen + bTagBehind[1]}";
          behindn = $"{bTag[0] + behindn}";
        }

        res = new string[] { beforen, behindn };
        defParsedCodes.TryAdd(code, res);

        return res;
      }
      else
      {
        var arr = code.Split(separator);
        // Four slash-separated parts share their first two as a prefix, with separators dropped:
        // "A/B/C/D" becomes "ABC" and "ABD".
        if (arr.Count() == 4)
        {
          beforen = $"{arr[0] + arr[1] + arr[2]}";
          behindn = $"{arr[0] + arr[1] + arr[3]}";
          res = new string[] { beforen, behindn };
          defParsedCodes.TryAdd(code, res);

          return res;
        }
        else
        {
          // Any other part count returns the code unchanged as the only element.
          res = new string[] { code };
          defParsedCodes.TryAdd(code, res);

          return res;
        }
      }
    }
    #endregion
  }
}
