/*
 * Declares two serializable exception types for the build library, each with the usual four
 * constructors. The protected constructor rebuilds an instance from SerializationInfo when it is
 * deserialized, for example after crossing an application domain.
 */
using System;
using System.Runtime.Serialization;

namespace NDF.Build.Exceptions
{
    [Serializable]
	public class InvalidFolderHierarchyException : Exception
	{
		public InvalidFolderHierarchyException(){}
        public InvalidFolderHierarchyException(string message) : base(message) { }
        public InvalidFolderHierarchyException(string message, Exception inner) : base(message, inner) { }
        protected InvalidFolderHierarchyException(System.Runtime.Serialization.SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
    [Serializable]
    public class InvalidNDFProjectException : Exception
    {
        public InvalidNDFProjectException() { }
        public InvalidNDFProjectException(string message) : base(message) { }
        public InvalidNDFProjectException(string message, Exception inner) : base(message, inner) { }
        protected InvalidNDFProjectException(System.Runtime.Serialization.SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
