/*
 * Two XAML markup extensions read an enum type's public fields by reflection and turn them into
 * display data. EnumValuesExtension returns a dictionary that maps each member name to its
 * Description text, or to the name itself when there is none, filtered by IgnoreList and
 * ConvertList. EnumValuesListExtension returns only the Description texts as a list and skips
 * members that have none. Both build a fresh result on every ProvideValue call and share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using System.ComponentModel;
using System.Reflection;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;

namespace SELLAFEN.Common
{
    [MarkupExtensionReturnType(typeof(object[]))]//扩展返回结果的类型）
    public class EnumValuesExtension : MarkupExtension
    {
        /// <summary>
        /// 枚举类型属性（必须）
        /// </summary>
        [ConstructorArgument("enumType")]
        public Type EnumType { get; set; }
        /// <summary>
        /// 忽略的项目名:这些项目名不出现在列表中
        /// </summary>
        public String[] IgnoreList { get; set; }
        public String[] ConvertList { get; set; }

        public EnumValuesExtension() { }
        public EnumValuesExtension(Type enumType)
        {
            EnumType = enumType;
        }

        public override Object ProvideValue(IServiceProvider serviceProvider)
        {
            Dictionary<String, String> valueList = new Dictionary<string, string>();
            // Any exception is swallowed and the entries added so far are returned. A null
            // EnumType fails on the first call and gives an empty dictionary.
            try
            {
                // Enum members are public static fields, and the instance field that holds an
                // enum's underlying value is not static, so these flags return only the members.
                foreach (FieldInfo fi in EnumType.GetFields(BindingFlags.Static | BindingFlags.Public))//枚举是静态的
                {
                    // IgnoreList is checked first, so a name in both lists is left out. A null
                    // IgnoreList ignores nothing.
                    if (null == IgnoreList || !IgnoreList.Contains(fi.Name))//不忽略
                    {
                        // A null ConvertList keeps every remaining name; otherwise only the listed
                        // names are kept.
                        if (null == ConvertList || ConvertList.Contains(fi.Name))//支持
                        {
                            //枚值的描叙入列表
                            var oList = fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                            if (null != oList && oList.Length > 0)
                            {
                                // For example, a member Buy with [Description("买")] adds the key
                                // "Buy" with the value "买".
                                valueList.Add(fi.Name, (oList[0] as DescriptionAttribute).Description);
                            }
                            else
                            {
                                valueList.Add(fi.Name, fi.Name);
                            }
                        }
                    }
                }
            }
            catch { }
            return valueList;
        }

    }

    [MarkupExtensionReturnType(typeof(object[]))]//扩展返回结果的类型）
    public class EnumValuesListExtension : MarkupExtension
    {
        /// <summary>
        /// 枚举类型属性（必须）
        /// </summary>
        [ConstructorArgument("enumType")]
        public Type EnumType { get; set; }

        public EnumValuesListExtension() { }
        public EnumValuesListExtension(Type enumType)
        {
            EnumType = enumType;
        }

        public override Object ProvideValue(IServiceProvider serviceProvider)
        {
            List<String> valueList = new List<string>();
            // Unlike EnumValuesExtension, a missing type raises an error here instead of giving an
            // empty result.
            if (EnumType == null) throw new ArgumentException("没有传入枚举类型参数");

            FieldInfo[] fiArray = EnumType.GetFields();

            // The loop starts at index 1, so the first field GetFields returns is never read.
            for (int i = 1; i < fiArray.Length; i++)
            {
                try
                {
                    String name = fiArray[i].Name;
                    // A field with no Description makes the [0] index throw, and the catch below
                    // skips that member.
                    String remark = ((DescriptionAttribute[])fiArray[i].GetCustomAttributes(typeof(DescriptionAttribute), false))[0].Description;
                    valueList.Add(remark);
                }
                catch { }
            }
            return valueList;
        }
    }
}
