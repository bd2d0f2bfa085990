/*
 * WPF plugin control that shows an OptionUnderlyingVolatilityRegion, built on a background task
 * after the control loads. The region sits in a dependency property whose accessors go through the
 * Dispatcher, so the task can assign it.
 */
using HSUCF.WPF.Core;
using System;
using System.Windows;
using System.Windows.Threading;
using System.Threading.Tasks;

namespace SELLAFEN.OptionUnderlyingVolatility
{
	/// <summary>
	/// 期权标的波动率
	/// </summary>
	public class OptionUnderlyingVolatility : PluginBase
	{

		#region 关联页面
		/// <summary>
		/// 期权标的波动率区
		/// </summary>
		public static readonly DependencyProperty OptionUnderlyingVolatilityRegionProperty = DependencyProperty.Register(
			nameof(OptionUnderlyingVolatilityRegion), typeof(OptionUnderlyingVolatilityRegion), typeof(OptionUnderlyingVolatility));

		/// <summary>
		/// 期权标的波动率区
		/// </summary>
		public OptionUnderlyingVolatilityRegion OptionUnderlyingVolatilityRegion
		{
			// Invoke blocks until the read has run on the UI thread, at Send, the highest
			// dispatcher priority.
			get
			{
				OptionUnderlyingVolatilityRegion general = null;
				this.Dispatcher.Invoke(() =>
				{
					general = (OptionUnderlyingVolatilityRegion)this.GetValue(OptionUnderlyingVolatility.OptionUnderlyingVolatilityRegionProperty);
				}, DispatcherPriority.Send);
				return general;

			}
			set
			{
				this.Dispatcher.Invoke(() =>
				{
					this.SetValue(OptionUnderlyingVolatility.OptionUnderlyingVolatilityRegionProperty, value);
				});

			}
		}

		#endregion
		#region 构造函数
		/// <summary>
		/// 插件
		/// </summary>
		static OptionUnderlyingVolatility()
		{
			// Makes the theme style keyed by this type the control's default style.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionUnderlyingVolatility), new FrameworkPropertyMetadata(typeof(OptionUnderlyingVolatility)));
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			#region 初始化

			//窗体加载完成后初始化
			this.Loaded += (s, e) =>
			{
				try
				{
					//更新插件标题
					if (this.OptionUnderlyingVolatilityRegion == null)
					{
						// The null check keeps later Loaded events from building another region
						// once one is set.
						this.PluginTitle = "期权标的波动率";
						#region 异步加载区
						Task.Factory.StartNew(() =>
						{
							// Runs on a thread-pool thread; the setter moves the assignment onto
							// the UI thread.
							this.OptionUnderlyingVolatilityRegion = new OptionUnderlyingVolatilityRegion();
						});
						#endregion
					}
				}
				catch
				{

				}

			};
			#endregion
		}

		#endregion
		#region 域事件
		/// <summary>
		/// 关闭时释放资源
		/// </summary>
		protected override void OnPluginClosed(RoutedEventArgs e)
		{
			base.OnPluginClosed(e);
			// Waiting for pending finalizers lets released objects finish cleanup before the close
			// returns.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}
		#endregion
	}



}
