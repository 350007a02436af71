// bririlin.common.template.form: imported by FormBase.cs (nothing from it is used)
namespace bririlin.common.template.form { }
