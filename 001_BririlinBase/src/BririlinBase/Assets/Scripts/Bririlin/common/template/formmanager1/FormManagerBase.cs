using System.Collections.Generic;
using bririlin.unity.form;

namespace bririlin.common.template.formmanager1
{
	/// <summary>
	/// フォームのスタックを管理する
	/// </summary>
	/// <remarks>
	/// 1フレーム = Update() (開始・再開・一番上のフォームの更新・終了したフォームの Finish) の後に描画 (FormManager.DrawAllForms)。
	/// 使用可能 (CheckUsable) = 終了していない一番上のフォーム。
	/// </remarks>
	public class FormManagerBase
	{
		/// <summary>スタックにない</summary>
		public const int PROC_NONE = 0;
		/// <summary>積まれた: 次のフレームで Init</summary>
		public const int PROC_INIT = 1;
		/// <summary>一番上: 毎フレーム Update</summary>
		public const int PROC_ACTIVE = 2;
		/// <summary>上に他のフォームがある</summary>
		public const int PROC_SUSPEND = 3;
		/// <summary>取り除かれた: フレームの終わりに Finish</summary>
		public const int PROC_FINISH = 4;

		/// <summary>フォームのスタック (下から順)</summary>
		protected readonly List<FormBase> forms_ = new List<FormBase>();

		/// <summary>
		/// child を parent のすぐ上に積む (parent は呼び出し元のフォーム、スタックに無ければ一番上)。
		/// 続けて積んだフォームは先に積んだものほど上になり、先に見える
		/// </summary>
		public bool Push(FormBase parent, FormBase child)
		{
			lock (forms_) {
				if (forms_.Contains(child)) {
					return false;
				}
				child.formManager_ = this;
				child.formProcMode_ = PROC_INIT;
				int index = forms_.IndexOf(parent);
				forms_.Insert(index == -1 ? forms_.Count : index + 1, child);
			}
			return true;
		}

		/// <summary>
		/// form を取り除く (その上に積まれたフォームは残る: Push(次) の後の Pop() はフォームの入れ替え)
		/// </summary>
		public bool Pop(FormBase form)
		{
			lock (forms_) {
				if (!forms_.Contains(form)) {
					return false;
				}
				form.formProcMode_ = PROC_FINISH;
			}
			return true;
		}

		public bool CheckUsable(FormBase form)
		{
			return form != null && GetTopForm() == form;
		}

		/// <summary>
		/// 終了していない一番上のフォーム
		/// </summary>
		public FormBase GetTopForm()
		{
			lock (forms_) {
				for (int i = forms_.Count - 1; i >= 0; i--) {
					if (forms_[i].formProcMode_ != PROC_FINISH) {
						return forms_[i];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 1フレームの更新
		/// </summary>
		public void Update()
		{
			FormBase top = GetTopForm();
			foreach (FormBase form in Forms()) {
				if (form.formProcMode_ == PROC_ACTIVE && form != top) {
					form.formProcMode_ = PROC_SUSPEND;
					form.Suspend();
				}
			}
			foreach (FormBase form in Forms()) {
				if (form.formProcMode_ == PROC_INIT) {
					form.formProcMode_ = form == GetTopForm() ? PROC_ACTIVE : PROC_SUSPEND;
					form.Init();
				}
			}
			top = GetTopForm();
			if (top != null && top.formProcMode_ == PROC_SUSPEND) {
				top.formProcMode_ = PROC_ACTIVE;
				top.Resume();
			}
			if (top != null && top.formProcMode_ == PROC_ACTIVE) {
				top.Update();
			}
			foreach (FormBase form in Forms()) {
				if (form.formProcMode_ == PROC_FINISH) {
					lock (forms_) {
						forms_.Remove(form);
					}
					form.Finish();
					form.formProcMode_ = PROC_NONE;
				}
			}
		}

		protected List<FormBase> Forms()
		{
			lock (forms_) {
				return new List<FormBase>(forms_);
			}
		}
	}
}
