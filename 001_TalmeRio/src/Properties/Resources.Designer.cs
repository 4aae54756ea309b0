namespace TalmeRio.Properties {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalmeRio.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性
        ///   。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap _47vip_2 {
            get {
                object obj = ResourceManager.GetObject("47vip_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap area_back1 {
            get {
                object obj = ResourceManager.GetObject("area_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap area_back2 {
            get {
                object obj = ResourceManager.GetObject("area_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap area_back3 {
            get {
                object obj = ResourceManager.GetObject("area_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap back {
            get {
                object obj = ResourceManager.GetObject("back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bank_back {
            get {
                object obj = ResourceManager.GetObject("bank_back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back1 {
            get {
                object obj = ResourceManager.GetObject("bill_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back10 {
            get {
                object obj = ResourceManager.GetObject("bill_back10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back11 {
            get {
                object obj = ResourceManager.GetObject("bill_back11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back11c {
            get {
                object obj = ResourceManager.GetObject("bill_back11c", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back12 {
            get {
                object obj = ResourceManager.GetObject("bill_back12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back13 {
            get {
                object obj = ResourceManager.GetObject("bill_back13", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back2 {
            get {
                object obj = ResourceManager.GetObject("bill_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back3 {
            get {
                object obj = ResourceManager.GetObject("bill_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back4 {
            get {
                object obj = ResourceManager.GetObject("bill_back4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back5 {
            get {
                object obj = ResourceManager.GetObject("bill_back5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back6 {
            get {
                object obj = ResourceManager.GetObject("bill_back6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back7 {
            get {
                object obj = ResourceManager.GetObject("bill_back7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back8 {
            get {
                object obj = ResourceManager.GetObject("bill_back8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bill_back9 {
            get {
                object obj = ResourceManager.GetObject("bill_back9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap borrow_back1 {
            get {
                object obj = ResourceManager.GetObject("borrow_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap borrow_back3 {
            get {
                object obj = ResourceManager.GetObject("borrow_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btest {
            get {
                object obj = ResourceManager.GetObject("btest", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bull_back1 {
            get {
                object obj = ResourceManager.GetObject("bull_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap car_back1 {
            get {
                object obj = ResourceManager.GetObject("car_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap car_back2 {
            get {
                object obj = ResourceManager.GetObject("car_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap car_back3 {
            get {
                object obj = ResourceManager.GetObject("car_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap car_back4 {
            get {
                object obj = ResourceManager.GetObject("car_back4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cashier_back {
            get {
                object obj = ResourceManager.GetObject("cashier_back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cashier_back1 {
            get {
                object obj = ResourceManager.GetObject("cashier_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap change_back1 {
            get {
                object obj = ResourceManager.GetObject("change_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap change_back2 {
            get {
                object obj = ResourceManager.GetObject("change_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap change_back4 {
            get {
                object obj = ResourceManager.GetObject("change_back4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap change_back5 {
            get {
                object obj = ResourceManager.GetObject("change_back5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap change2_back1 {
            get {
                object obj = ResourceManager.GetObject("change2_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap change2_back2 {
            get {
                object obj = ResourceManager.GetObject("change2_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap com_back1 {
            get {
                object obj = ResourceManager.GetObject("com_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap com_back3 {
            get {
                object obj = ResourceManager.GetObject("com_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap com_back5 {
            get {
                object obj = ResourceManager.GetObject("com_back5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap com_back6 {
            get {
                object obj = ResourceManager.GetObject("com_back6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap com_back7 {
            get {
                object obj = ResourceManager.GetObject("com_back7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap com_back8 {
            get {
                object obj = ResourceManager.GetObject("com_back8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap com_back9 {
            get {
                object obj = ResourceManager.GetObject("com_back9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap control_back1 {
            get {
                object obj = ResourceManager.GetObject("control_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back1 {
            get {
                object obj = ResourceManager.GetObject("cost_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back10 {
            get {
                object obj = ResourceManager.GetObject("cost_back10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back11 {
            get {
                object obj = ResourceManager.GetObject("cost_back11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back12 {
            get {
                object obj = ResourceManager.GetObject("cost_back12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back121 {
            get {
                object obj = ResourceManager.GetObject("cost_back121", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back122 {
            get {
                object obj = ResourceManager.GetObject("cost_back122", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back12a {
            get {
                object obj = ResourceManager.GetObject("cost_back12a", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back13 {
            get {
                object obj = ResourceManager.GetObject("cost_back13", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back14 {
            get {
                object obj = ResourceManager.GetObject("cost_back14", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back15 {
            get {
                object obj = ResourceManager.GetObject("cost_back15", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back16 {
            get {
                object obj = ResourceManager.GetObject("cost_back16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back2 {
            get {
                object obj = ResourceManager.GetObject("cost_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back3 {
            get {
                object obj = ResourceManager.GetObject("cost_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back4 {
            get {
                object obj = ResourceManager.GetObject("cost_back4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back5 {
            get {
                object obj = ResourceManager.GetObject("cost_back5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back6 {
            get {
                object obj = ResourceManager.GetObject("cost_back6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back7 {
            get {
                object obj = ResourceManager.GetObject("cost_back7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back8 {
            get {
                object obj = ResourceManager.GetObject("cost_back8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap cost_back9 {
            get {
                object obj = ResourceManager.GetObject("cost_back9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap early_a1_1 {
            get {
                object obj = ResourceManager.GetObject("early_a1_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap early_back1 {
            get {
                object obj = ResourceManager.GetObject("early_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap early_back2 {
            get {
                object obj = ResourceManager.GetObject("early_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap early_back3 {
            get {
                object obj = ResourceManager.GetObject("early_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap early_back4 {
            get {
                object obj = ResourceManager.GetObject("early_back4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap early_back5 {
            get {
                object obj = ResourceManager.GetObject("early_back5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap early_back6 {
            get {
                object obj = ResourceManager.GetObject("early_back6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap early_back7 {
            get {
                object obj = ResourceManager.GetObject("early_back7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap early_back8 {
            get {
                object obj = ResourceManager.GetObject("early_back8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap early_back9 {
            get {
                object obj = ResourceManager.GetObject("early_back9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap exp_back5 {
            get {
                object obj = ResourceManager.GetObject("exp_back5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap exp_back6 {
            get {
                object obj = ResourceManager.GetObject("exp_back6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap exp_back8 {
            get {
                object obj = ResourceManager.GetObject("exp_back8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap first {
            get {
                object obj = ResourceManager.GetObject("first", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hhod_back1 {
            get {
                object obj = ResourceManager.GetObject("hhod_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hhod_back2 {
            get {
                object obj = ResourceManager.GetObject("hhod_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hhod_back3 {
            get {
                object obj = ResourceManager.GetObject("hhod_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hhod_back4 {
            get {
                object obj = ResourceManager.GetObject("hhod_back4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hint_back2 {
            get {
                object obj = ResourceManager.GetObject("hint_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hint_back3 {
            get {
                object obj = ResourceManager.GetObject("hint_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hint_back31 {
            get {
                object obj = ResourceManager.GetObject("hint_back31", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap hint_back5 {
            get {
                object obj = ResourceManager.GetObject("hint_back5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap house_back1 {
            get {
                object obj = ResourceManager.GetObject("house_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap house_back1b {
            get {
                object obj = ResourceManager.GetObject("house_back1b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap house_back3 {
            get {
                object obj = ResourceManager.GetObject("house_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap house_back4 {
            get {
                object obj = ResourceManager.GetObject("house_back4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ico_back_2 {
            get {
                object obj = ResourceManager.GetObject("ico_back_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ico_back_2a {
            get {
                object obj = ResourceManager.GetObject("ico_back_2a", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ico_back_3 {
            get {
                object obj = ResourceManager.GetObject("ico_back_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ico_back_4 {
            get {
                object obj = ResourceManager.GetObject("ico_back_4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ico_back_41 {
            get {
                object obj = ResourceManager.GetObject("ico_back_41", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap inc_a1_1 {
            get {
                object obj = ResourceManager.GetObject("inc_a1_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap inc_a1_2 {
            get {
                object obj = ResourceManager.GetObject("inc_a1_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap inc_a1_3 {
            get {
                object obj = ResourceManager.GetObject("inc_a1_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap inc_a2_1 {
            get {
                object obj = ResourceManager.GetObject("inc_a2_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap inc_a2_2 {
            get {
                object obj = ResourceManager.GetObject("inc_a2_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap inc_a2_3 {
            get {
                object obj = ResourceManager.GetObject("inc_a2_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap inc_a3_1 {
            get {
                object obj = ResourceManager.GetObject("inc_a3_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap inc_a3_2 {
            get {
                object obj = ResourceManager.GetObject("inc_a3_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap inc_a3_3 {
            get {
                object obj = ResourceManager.GetObject("inc_a3_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap inc_a4_1 {
            get {
                object obj = ResourceManager.GetObject("inc_a4_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap inc_a4_2 {
            get {
                object obj = ResourceManager.GetObject("inc_a4_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap inc_a4_3 {
            get {
                object obj = ResourceManager.GetObject("inc_a4_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap instant_back1 {
            get {
                object obj = ResourceManager.GetObject("instant_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap keyInvoice {
            get {
                object obj = ResourceManager.GetObject("keyInvoice", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap loading {
            get {
                object obj = ResourceManager.GetObject("loading", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap login {
            get {
                object obj = ResourceManager.GetObject("login", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap logo {
            get {
                object obj = ResourceManager.GetObject("logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b1_1 {
            get {
                object obj = ResourceManager.GetObject("main_b1_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b1_2 {
            get {
                object obj = ResourceManager.GetObject("main_b1_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b1_3 {
            get {
                object obj = ResourceManager.GetObject("main_b1_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b2_1 {
            get {
                object obj = ResourceManager.GetObject("main_b2_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b2_2 {
            get {
                object obj = ResourceManager.GetObject("main_b2_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b2_3 {
            get {
                object obj = ResourceManager.GetObject("main_b2_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b3_1 {
            get {
                object obj = ResourceManager.GetObject("main_b3_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b3_2 {
            get {
                object obj = ResourceManager.GetObject("main_b3_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b3_3 {
            get {
                object obj = ResourceManager.GetObject("main_b3_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b4_1 {
            get {
                object obj = ResourceManager.GetObject("main_b4_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b4_2 {
            get {
                object obj = ResourceManager.GetObject("main_b4_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b4_3 {
            get {
                object obj = ResourceManager.GetObject("main_b4_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b5_1 {
            get {
                object obj = ResourceManager.GetObject("main_b5_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b5_2 {
            get {
                object obj = ResourceManager.GetObject("main_b5_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap main_b5_3 {
            get {
                object obj = ResourceManager.GetObject("main_b5_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap month_back {
            get {
                object obj = ResourceManager.GetObject("month_back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap other_back {
            get {
                object obj = ResourceManager.GetObject("other_back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pocket_back2 {
            get {
                object obj = ResourceManager.GetObject("pocket_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap pocket_back3 {
            get {
                object obj = ResourceManager.GetObject("pocket_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap public_a5_1 {
            get {
                object obj = ResourceManager.GetObject("public_a5_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap public_a5_2 {
            get {
                object obj = ResourceManager.GetObject("public_a5_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap public_a5_3 {
            get {
                object obj = ResourceManager.GetObject("public_a5_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a1_1 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a1_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a1_2 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a1_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a1_3 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a1_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a2_1 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a2_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a2_2 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a2_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a2_3 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a2_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a3_1 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a3_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a3_2 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a3_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a3_3 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a3_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a4_1 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a4_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a4_2 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a4_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a4_3 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a4_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a5_1 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a5_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a5_2 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a5_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a5_3 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a5_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a6_1 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a6_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a6_2 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a6_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_a6_3 {
            get {
                object obj = ResourceManager.GetObject("Receipt_a6_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back_1a {
            get {
                object obj = ResourceManager.GetObject("Receipt_back_1a", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back_1b {
            get {
                object obj = ResourceManager.GetObject("Receipt_back_1b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back_2a {
            get {
                object obj = ResourceManager.GetObject("Receipt_back_2a", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back_2b {
            get {
                object obj = ResourceManager.GetObject("Receipt_back_2b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back_3a {
            get {
                object obj = ResourceManager.GetObject("Receipt_back_3a", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back_3b {
            get {
                object obj = ResourceManager.GetObject("Receipt_back_3b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back1 {
            get {
                object obj = ResourceManager.GetObject("Receipt_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back2 {
            get {
                object obj = ResourceManager.GetObject("Receipt_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back3 {
            get {
                object obj = ResourceManager.GetObject("Receipt_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back4 {
            get {
                object obj = ResourceManager.GetObject("Receipt_back4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back4a {
            get {
                object obj = ResourceManager.GetObject("Receipt_back4a", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back4b {
            get {
                object obj = ResourceManager.GetObject("Receipt_back4b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back5 {
            get {
                object obj = ResourceManager.GetObject("Receipt_back5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back51 {
            get {
                object obj = ResourceManager.GetObject("Receipt_back51", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back6 {
            get {
                object obj = ResourceManager.GetObject("Receipt_back6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_back61 {
            get {
                object obj = ResourceManager.GetObject("Receipt_back61", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_c1_1 {
            get {
                object obj = ResourceManager.GetObject("Receipt_c1_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_c1_2 {
            get {
                object obj = ResourceManager.GetObject("Receipt_c1_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_c1_3 {
            get {
                object obj = ResourceManager.GetObject("Receipt_c1_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_c2_1 {
            get {
                object obj = ResourceManager.GetObject("Receipt_c2_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_c2_2 {
            get {
                object obj = ResourceManager.GetObject("Receipt_c2_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Receipt_c2_3 {
            get {
                object obj = ResourceManager.GetObject("Receipt_c2_3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap repair_back1 {
            get {
                object obj = ResourceManager.GetObject("repair_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap repair_back2 {
            get {
                object obj = ResourceManager.GetObject("repair_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap repair_back3 {
            get {
                object obj = ResourceManager.GetObject("repair_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap report_back1 {
            get {
                object obj = ResourceManager.GetObject("report_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap report_back2 {
            get {
                object obj = ResourceManager.GetObject("report_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap report_back3 {
            get {
                object obj = ResourceManager.GetObject("report_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap report_back4 {
            get {
                object obj = ResourceManager.GetObject("report_back4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap star_back {
            get {
                object obj = ResourceManager.GetObject("star_back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap star_back2 {
            get {
                object obj = ResourceManager.GetObject("star_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap star_back3 {
            get {
                object obj = ResourceManager.GetObject("star_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap star_back4 {
            get {
                object obj = ResourceManager.GetObject("star_back4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb10 {
            get {
                object obj = ResourceManager.GetObject("task_backb10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb11 {
            get {
                object obj = ResourceManager.GetObject("task_backb11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb12 {
            get {
                object obj = ResourceManager.GetObject("task_backb12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb13 {
            get {
                object obj = ResourceManager.GetObject("task_backb13", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb14 {
            get {
                object obj = ResourceManager.GetObject("task_backb14", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb15 {
            get {
                object obj = ResourceManager.GetObject("task_backb15", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb2 {
            get {
                object obj = ResourceManager.GetObject("task_backb2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb3 {
            get {
                object obj = ResourceManager.GetObject("task_backb3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb4 {
            get {
                object obj = ResourceManager.GetObject("task_backb4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb5 {
            get {
                object obj = ResourceManager.GetObject("task_backb5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb6 {
            get {
                object obj = ResourceManager.GetObject("task_backb6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb7 {
            get {
                object obj = ResourceManager.GetObject("task_backb7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb8 {
            get {
                object obj = ResourceManager.GetObject("task_backb8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backb9 {
            get {
                object obj = ResourceManager.GetObject("task_backb9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backc1 {
            get {
                object obj = ResourceManager.GetObject("task_backc1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backc10 {
            get {
                object obj = ResourceManager.GetObject("task_backc10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backc2 {
            get {
                object obj = ResourceManager.GetObject("task_backc2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backc3 {
            get {
                object obj = ResourceManager.GetObject("task_backc3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backc4 {
            get {
                object obj = ResourceManager.GetObject("task_backc4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backc5 {
            get {
                object obj = ResourceManager.GetObject("task_backc5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backc6 {
            get {
                object obj = ResourceManager.GetObject("task_backc6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backc7 {
            get {
                object obj = ResourceManager.GetObject("task_backc7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backc8 {
            get {
                object obj = ResourceManager.GetObject("task_backc8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap task_backc9 {
            get {
                object obj = ResourceManager.GetObject("task_backc9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap toggle_back {
            get {
                object obj = ResourceManager.GetObject("toggle_back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap transfer_back1 {
            get {
                object obj = ResourceManager.GetObject("transfer_back1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap transfer_back2 {
            get {
                object obj = ResourceManager.GetObject("transfer_back2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap transfer_back3 {
            get {
                object obj = ResourceManager.GetObject("transfer_back3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap transfer_back4 {
            get {
                object obj = ResourceManager.GetObject("transfer_back4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap transfer_back5 {
            get {
                object obj = ResourceManager.GetObject("transfer_back5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap transfer_back6 {
            get {
                object obj = ResourceManager.GetObject("transfer_back6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap transfer_back7 {
            get {
                object obj = ResourceManager.GetObject("transfer_back7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap under_back {
            get {
                object obj = ResourceManager.GetObject("under_back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap x {
            get {
                object obj = ResourceManager.GetObject("x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
