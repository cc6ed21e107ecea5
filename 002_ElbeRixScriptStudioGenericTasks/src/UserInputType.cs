/*
 * Layouts of input controls, each naming how many controls and of what kind. The values are fixed
 * explicitly from 0 to 9.
 */
namespace ElbeRix.ScriptStudio.GenericTasks
{
    public enum UserInputType
    {
        OneTextBox = 0,
        OneCheckBox = 1,
        OneComboBox = 2,
        TwoTextBoxes = 3,
        TwoCheckBoxes = 4,
        TwoRadioButtons = 5,
        ThreeTextBoxes = 6,
        ThreeCheckBoxes = 7,
        ThreeRadioButtons = 8,
        FourRadioButtons = 9
    }
}
