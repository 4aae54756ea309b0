/*
 * Defines a contract with two members: one hands over an image together with a string, and the
 * other is a parameterless initialization call.
 */
namespace TalmeRio {

    public interface IResImage {
        void SetImgBn(System.Drawing.Image img, string fn);
        void Init();
    }
}
