namespace form
{
	/// <summary>
	/// ダイアログの識別子 (SubForm.DLGID_* の別名)
	/// </summary>
	public class DialogDecls
	{
		public const int TITLE_RESTORE_CONFIRM		= SubForm.DLGID_SAVE_RESTORE;
		public const int TITLE_MIGRATION_CONFIRM	= SubForm.DLGID_MIG_CANCEL;
	}
}
