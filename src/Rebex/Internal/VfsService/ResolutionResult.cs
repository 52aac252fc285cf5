/*
 * Carries the outcome of a path resolution, which is either a target node or an error message.
 * Instances come only from Success or Error, and both reject null. HasTargetNode tells the two
 * cases apart, and a success leaves ErrorMessage empty.
 */
using System;
using Rebex.IO.FileSystem;

namespace Rebex.Internal.VfsService
{
	internal class ResolutionResult
	{
		public bool HasTargetNode => TargetNode != null;

		public IFilePath TargetNode { get; private set; }
		public string ErrorMessage { get; private set; }

		private ResolutionResult() : base()
		{
			TargetNode = null;
			ErrorMessage = string.Empty;
		}

		public static ResolutionResult Error(string errorMessage)
		{
			if (errorMessage == null)
				throw new ArgumentNullException(nameof(errorMessage));

			return new ResolutionResult
			{
				ErrorMessage = errorMessage,
			};
		}

		public static ResolutionResult Success(IFilePath targetNode)
		{
			if (targetNode == null)
				throw new ArgumentNullException(nameof(targetNode));

			return new ResolutionResult
			{
				TargetNode = targetNode,
			};
		}
	}
}
