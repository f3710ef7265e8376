/*
 * Stand-in for Windows' uxtheme.dll under Mono: the one call ThemedListView makes.
 * X11 has no visual-style engine to hand a theme to, so the list keeps Mono's own drawing and the
 * call reports success (S_OK), as Windows does once the theme is set.
 * Built by BriveLio/BriveLio.csproj and mapped with <dllmap> in BriveLio.exe.config.
 */
int SetWindowTheme(void *hwnd, const unsigned short *app_name, const unsigned short *part_list)
{
    (void)hwnd;
    (void)app_name;
    (void)part_list;
    return 0;
}
