/*
 * Base response type that adds a plain error message and error flag to ViewModelBase.
 */
using System;
using System.ComponentModel;

using HSUCF.WPF.Core;

namespace SELLAFEN
{
    public class Response : ViewModelBase
    {

        private String _errorInfo;
        public String ErrorInfo
        {
            get { return _errorInfo; }
            set { _errorInfo = value; }
        }

        private bool _hasError = false;
        /// <summary>
        /// DefaultValue only records metadata; the field initializer is what makes HasError start
        /// as false.
        /// </summary>
        [DefaultValue(false)]
        public bool HasError
        {
            get { return _hasError; }
            set { _hasError = value; }
        }
    }
}
