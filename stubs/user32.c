/* Stand-in for the two calls of user32.dll, the Windows window manager, that FuelGaugeForm makes
   to drag itself. Built as libuser32.dll.so on a machine that is not Windows, where Mono finds it
   for DllImport("user32.dll"). It answers and moves nothing: no window manager here runs the move
   loop that WM_NCLBUTTONDOWN starts on Windows. */

int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(void *hWind, int wMsg, int wParam, int lParam)
{
    return 0;
}
