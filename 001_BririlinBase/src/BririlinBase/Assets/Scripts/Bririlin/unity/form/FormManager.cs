using UnityEngine;
using bririlin.common.template.formmanager1;
using bririlin.unity.graphics;
using bririlin.unity.surface;
using bririlin.unity.system;
using bririlin.unity.ui;
using Canvas = bririlin.unity.ui.Canvas;
using Graphics = bririlin.unity.ui.Graphics;

namespace bririlin.unity.form
{
	/// <summary>
	/// ゲームのフォームマネージャ: スタックの操作と、画面全体の描画
	/// </summary>
	public class FormManager : FormManagerBase
	{
		private readonly object drawLock_ = new object();

		/// <summary>
		/// 一番上に積む
		/// </summary>
		public bool Push(FormBase form)
		{
			return Push(GetTopForm(), form);
		}

		/// <summary>
		/// 今のフォーム (一番上) を取り除いて form に替える
		/// </summary>
		public bool ChangeCurrentForm(FormBase form)
		{
			FormBase current = GetTopForm();
			if (current != null) {
				Pop(current);
			}
			return Push(current, form);
		}

		/// <summary>
		/// すべてのフォームを取り除く (フォームがなくなるとアプリが終わる)
		/// </summary>
		public bool RemoveAllForms()
		{
			foreach (FormBase form in Forms()) {
				Pop(form);
			}
			return true;
		}

		/// <summary>
		/// スタックの何番目 (下から) か。ないなら -1
		/// </summary>
		public int GetFormIndex(FormBase form)
		{
			lock (forms_) {
				return forms_.IndexOf(form);
			}
		}

		public bool IsEmpty()
		{
			lock (forms_) {
				return forms_.Count == 0;
			}
		}

		/// <summary>
		/// 画面を描き直す: オフスクリーン、開始済みのフォームを下から、ソフトキーの順
		/// </summary>
		public void DrawAllForms()
		{
			IApplication app = IApplication.GetCurrentApp();
			if (app == null || !app.CheckUiThread()) {
				return;
			}
			lock (drawLock_) {
				Canvas canvas = Canvas.GetInstance();
				ScreenRenderer.BeginFrame();
				Offscreen.RenderAll();
				Graphics g = new Graphics();
				g.Scale(app.GetScaleRatio(false));
				int width = (int)(Screen.width * 100 / g.GetScale());
				int height = (int)(Screen.height * 100 / g.GetScale());
				g.SetColor(canvas.GetBackground());
				g.FillRect(0F, 0F, width, height);
				TouchManager.BeginDraw();
				foreach (FormBase form in Forms()) {
					if (form.formProcMode_ == PROC_ACTIVE || form.formProcMode_ == PROC_SUSPEND) {
						TouchManager.SetOwner(form);
						form.Draw(g);
					}
				}
				TouchManager.SetOwner(null);
				canvas.UpdateSoftLabel();
				Graphics sg = new Graphics();
				sg.Scale(g.GetScale());
				canvas.DrawSoftLabel(sg, width, height);
				TouchManager.EndDraw();
				ScreenRenderer.EndFrame();
			}
		}

		/// <summary>
		/// 起動中のフォームマネージャ
		/// </summary>
		public static FormManager GetInstance()
		{
			return BririlinBase.GetInstance().GetFormManager();
		}

		/// <summary>
		/// スタックのフォームの数
		/// </summary>
		public int GetFormsNum()
		{
			return Forms().Count;
		}

		/// <summary>
		/// スタックの index 番目 (下から) のフォーム
		/// </summary>
		public FormBase GetForm(int index)
		{
			return Forms()[index];
		}
	}
}
