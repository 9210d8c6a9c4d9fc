/*
 * Exception type for ETL errors; the template overload formats its message with string.Format, so
 * literal braces in a template must be doubled.
 */
using System;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class ETLException : Exception
    {
        public ETLException()
            : base()
        {
        }

        public ETLException(string pErrorMessage)
            : base(pErrorMessage)
        {
        }

        public ETLException(string pErrorMessageTemplate, params object[] pTemplateArgs)
            : base(string.Format(pErrorMessageTemplate, pTemplateArgs))
        {
        }

        public ETLException(string pErrorMessage, Exception pInnerException)
            : base(pErrorMessage, pInnerException)
        {
        }
    }
}
