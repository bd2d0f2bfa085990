using System.Collections.ObjectModel;
using System.Windows.Interactivity;
using SELLAFEN.Common.Themes;

namespace SELLAFEN.Common.Themes
{
    /// <summary>
    /// 自定义提供给Style使用的行为集合，增加此集合用途是：为了使用Style时，能够在Behaviors属性中使用behaviors:EventToCommandBehavior 等
    /// </summary>
    /// <see cref="http://stackoverflow.com/questions/10749411/how-to-use-style-with-eventtocommand-and-parameter-in-wpf"/>
    public class SELLAFENCustomBehaviorCollection : Collection<Behavior>
    {
    }
}
