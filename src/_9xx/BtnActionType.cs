/*
 * Enumerates selectable actions: mouse clicks, window commands, scrolling, key presses and volume
 * control.
 */
namespace TalraVex._9xx {
    public enum BtnActionType {
        /// <summary>
        /// DoNothing gets the default value 0 and each later member counts up by one, so inserting
        /// or reordering members renumbers those after it.
        /// </summary>
        DoNothing,
        Primary_Click,
        Secondary_Click,
        Middle_Click,
        Button_4_Click,
        Button_5_Click,
        Minimize_the_current_window,
        Minimize_all_windows,
        Maximize_the_current_window,
        Scroll_the_current_window_up,
        Scroll_the_current_window_down,
        Scroll_the_current_window_left,
        Scroll_the_current_window_right,
        Send_double_left_click,
        Press_page_up,
        Press_page_down,
        Press_up_arrow,
        Press_down_arrow,
        Press_left_arrow,
        Press_right_arrow,
        VolumeUp,
        VolumeDown,
        Mute
    }
}
