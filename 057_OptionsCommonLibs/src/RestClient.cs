/*
 * Sends synchronous HTTP requests to paths under a fixed base address and returns each response
 * body decoded as UTF-8. GET sends no body, POST sends form data, and PUT and DELETE send the
 * given string labelled as JSON. Every call blocks the calling thread until the whole response has
 * been read. A dictionary overload of Post URL-encodes its pairs into a form body first.
 */
using System;  
using System.Collections.Generic;  
using System.IO;  
using System.Net;  
using System.Text;  
using System.Web;
using CommonDataInterfaceCenter;

namespace OptionsCommonLibs
{  
    /// <summary>
    /// Holds only the base address, so one instance can be reused for any number of calls.
    /// </summary>
    public class RestClient  
    {  
        // For all requests prefix URI is the same, only the stated  
        // operation name is different  
        private string BaseUri;  
  
        public RestClient(string baseUri)  
        {  
            BaseUri = baseUri;  
        }  
  
        public string Get(string uri)  
        {  
            // The path is joined with a single slash, so base "svc" and uri "list" give
            // "svc/list", and a trailing slash on the base yields two. GetResponse throws
            // WebException for error status codes, so no string is returned in that case.
            HttpWebRequest request1 = (HttpWebRequest)WebRequest.Create(string.Format("{0}/{1}", BaseUri, uri));  
            HttpWebResponse response1 = (HttpWebResponse)request1.GetResponse();  
            StreamReader reader1 = new StreamReader(response1.GetResponseStream(), Encoding.UTF8);  
            string result1 = reader1.ReadToEnd();  
            reader1.Close();  
            response1.Close();  
            return result1;
        }  
  
        public string Post(string data, string uri)  
        {  
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format("{0}/{1}", BaseUri, uri));
  
            // ContentLength must be the encoded byte count, not the string length, because
            // multi-byte characters make the two differ.
            byte[] byteData = UTF8Encoding.GetEncoding("UTF-8").GetBytes(data);  
  
            request.Method = "POST";  
            request.ContentLength = byteData.Length;  
            request.ContentType = "application/x-www-form-urlencoded;charset=UTF-8";  
            // At most one redirect is followed; a longer chain makes GetResponse throw.
            request.MaximumAutomaticRedirections = 1;  
            request.AllowAutoRedirect = true;  
  
            // The body is written and the stream closed before GetResponse is called to receive
            // the reply.
            Stream writer = request.GetRequestStream();  
            writer.Write(byteData, 0, byteData.Length);  
            writer.Close();  
  
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();  
            StreamReader reader = new StreamReader(response.GetResponseStream(),Encoding.UTF8);  
            string result = reader.ReadToEnd();  
            reader.Close();  
            response.Close();  
            return result;  
        }
        public string Put(string data, string uri)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format("{0}/{1}", BaseUri, uri));
  
            byte[] byteData = UTF8Encoding.GetEncoding("UTF-8").GetBytes(data);  
  
            request.Method = "PUT";  
            request.ContentLength = byteData.Length;  
            // PUT labels its body as JSON, so data must already be JSON text; nothing here
            // serialises it.
            request.ContentType = "application/json";  
            request.MaximumAutomaticRedirections = 1;  
            request.AllowAutoRedirect = true;  
  
            Stream writer = request.GetRequestStream();  
            writer.Write(byteData, 0, byteData.Length);  
            writer.Close();  
  
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();  
            StreamReader reader = new StreamReader(response.GetResponseStream(),Encoding.UTF8);  
            string result = reader.ReadToEnd();  
            reader.Close();  
            response.Close();  
            return result;  
        }
        /// <summary>
        /// DELETE also carries a body here, written the same way as PUT.
        /// </summary>
        public string Delete(string data, string uri)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format("{0}/{1}", BaseUri, uri));
            byte[] byteData = UTF8Encoding.GetEncoding("UTF-8").GetBytes(data);  
  
            request.Method = "DELETE";  
            request.ContentLength = byteData.Length;  
            request.ContentType = "application/json";  
            request.MaximumAutomaticRedirections = 1;  
            request.AllowAutoRedirect = true;  
  
            Stream writer = request.GetRequestStream();  
            writer.Write(byteData, 0, byteData.Length);  
            writer.Close();  
  
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();  
            StreamReader reader = new StreamReader(response.GetResponseStream(),Encoding.UTF8);  
            string result = reader.ReadToEnd();  
            reader.Close();  
            response.Close();  
            return result;  
        }  
        public string Post(Dictionary<string, string> parameters, string uri)  
        {  
            // Values are always encoded as UTF-8 for this overload.
            string data = BuildQuery(parameters, "utf8");  
            return Post(data, uri);  
        }  
  
        /// <summary>
        /// Joins pairs with non-empty names as name=value, separated by &amp;, in the dictionary's
        /// enumeration order; for example a→"x y" and b→"1" give "a=x+y&amp;b=1" under utf8.
        /// "gb2312" encodes values with that code page, and any other encode value appends them
        /// unencoded.
        /// </summary>
        private String BuildQuery(IDictionary<string, string> parameters, string encode)  
        {  
            StringBuilder query = new StringBuilder();  
            bool hasParam = false;  
  
            foreach (KeyValuePair<string, string> kv in parameters)  
            {  
                string name = kv.Key;  
                string value = kv.Value;  
                // 忽略参数名为空的参数  
                if (!string.IsNullOrEmpty(name))
                {  
                    if (hasParam)  
                    {  
                        query.Append("&");  
                    }  
  
                    query.Append(name);  
                    query.Append("=");  
  
                    // 将参数值URLEncode
                    if (encode == "gb2312")
                    {
                        query.Append(HttpUtility.UrlEncode(value, Encoding.GetEncoding("gb2312")));
                    }else if (encode == "utf8")
                    {
                        query.Append(HttpUtility.UrlEncode(value, Encoding.UTF8));  
                    }else 
                    {
                        query.Append(value);  
                    }

                    // hasParam is set only after a pair is written, so skipped empty names never
                    // cause a leading or doubled &.
                    hasParam = true;  
               }  
            }
            return query.ToString();
        }  
    }
}
