/*
 * File system error helpers: vriuy gives the message of an error kind, used by FileSystemException
 * when it is made without a message of its own.
 */
namespace galnovex
{
	internal static class rilnk
	{
		public static string vriuy(itybv kind)
		{
			switch (kind)
			{
				case itybv.ghixo: return "Path not found.";
				case itybv.ngdbo: return "Item already exists.";
				case itybv.uionr: return "Item is in use.";
				case itybv.pszzw: return FileSystemException.InvalidPathMessage;
				case itybv.wiljy: return "Invalid argument.";
				case itybv.xxwxu: return FileSystemException.AccessDeniedMessage;
				case itybv.ptpfd: return FileSystemException.DirectoryNotEmptyMessage;
				case itybv.zxhxy: return "Unable to read from file.";
				case itybv.actay: return "Unable to write to file.";
				case itybv.cywka: return "Unable to seek in file.";
				default: return "File system error.";
			}
		}
	}
}
