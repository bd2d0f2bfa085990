/*
 * Copies a native received-subscription record into managed memory: the topic name plus the filter
 * and appended byte buffers. The data stays usable after the native record is released. Clone
 * produces an independent deep copy, and Dispose only drops the managed references.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// MC_tagSubscribeRecvData拓展定义
    /// </summary>
   public class SubscribeRecvData : IDisposable
    {
        /// <summary>
        /// 订阅主题
        /// </summary>
      public string TopicName { get; internal set; }

        /// <summary>
        ///订阅主题过滤信息
        /// </summary>
      public byte[] FilterBuffer { get; internal set; }

        /// <summary>
        ///订阅主题附加返回
        /// </summary>
      public byte[] AppendBuffer { get; internal set; }

      internal unsafe SubscribeRecvData(hundsun.mcapi.tagSubscribeRecvData lpRecvData)
      {
          TopicName = lpRecvData.szTopicName;


          // Lengths come from the native record. A zero length gives an empty array, and the copy
          // moves nothing.
          FilterBuffer = new byte[lpRecvData.iFilterDataLen];
          Marshal.Copy(new IntPtr(lpRecvData.lpFilterData), FilterBuffer, 0, lpRecvData.iFilterDataLen);
          
          AppendBuffer = new byte[lpRecvData.iAppDataLen];
          Marshal.Copy(new IntPtr(lpRecvData.lpAppData), AppendBuffer, 0, lpRecvData.iAppDataLen);
      }

      /// <summary>
      /// Used by Clone to build an empty instance before filling it.
      /// </summary>
      internal SubscribeRecvData() { }
       
        /// <summary>
        /// 资源释放
        /// </summary>
     public void Dispose()
     {
         if (this.FilterBuffer != null)
         {
             this.FilterBuffer = null;
         }

         if (this.AppendBuffer != null)
         {
             this.AppendBuffer = null;
         }

         // The topic is reset to an empty string rather than null, so Clone still works after
         // Dispose and yields an instance with null buffers.
         this.TopicName = string.Empty;


     }

      /// <summary>
      /// 深度复制
      /// </summary>
      /// <returns></returns>
     public SubscribeRecvData Clone()
     {
         SubscribeRecvData retSubscribeRecvData = new SubscribeRecvData();
         // string.Copy throws if TopicName is null. That can only happen for an instance built by
         // the parameterless constructor and never assigned.
         retSubscribeRecvData.TopicName = string.Copy(this.TopicName);

         if (FilterBuffer != null)
         {
             retSubscribeRecvData.FilterBuffer = new byte[FilterBuffer.Length];
           
             Buffer.BlockCopy(FilterBuffer, 0, retSubscribeRecvData.FilterBuffer, 0, this.FilterBuffer.Length);
         }


         if (AppendBuffer != null)
         {
             retSubscribeRecvData.AppendBuffer = new byte[AppendBuffer.Length];
             AppendBuffer.CopyTo(retSubscribeRecvData.AppendBuffer, 0); 
         }


         return retSubscribeRecvData;
     }
    }
}
