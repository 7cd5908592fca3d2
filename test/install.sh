#!/usr/bin/env bash
# Tests the install job through its real host, Mono's installutil. Mono on Linux has no start menu
# folder (Environment.GetFolderPath(CommonPrograms) is empty there), so the start-menu half aims at
# a folder at the filesystem root; run as an ordinary user (nobody, when this runs as root),
# installutil reports that it can not create the installer and rolls back after the desktop
# shortcut is written. The start-menu half is for Windows.
cd "$(dirname "$0")/.." && dotnet build src || exit 1
t=$(mktemp -d) && trap 'rm -rf "$t"' EXIT && mkdir -p "$t/home/Desktop"
as=() && [ "$(id -u)" = 0 ] && as=(setpriv --reuid=nobody --regid=nogroup --clear-groups) &&
    chmod 755 "$t" && chown -R nobody "$t/home"
passed=0 failed=0
install() {
    mkdir -p "$t/web/$1" && cp -r src/bin/Debug/net40/. "$t/web/$1/"
    (cd "$t" && "${as[@]}" env HOME="$t/home" MONO_IOMAP=all mono /usr/lib/mono/4.5/installutil.exe "web\\$1\\LanrirexInstall.dll")
    urls=("$t"/home/Desktop/*.url)
    want=$(printf '[InternetShortcut]\nURL=http://localhost/%s\nIconFile=%s/web\\%s\\img\\logo.ico\nIconIndex=0' "$1" "$t" "$1")
    if [ ${#urls[@]} = 1 ] && [ "$(cat "${urls[0]}")" = "$want" ]; then
        passed=$((passed + 1)); echo "ok: desktop shortcut to $1"
    else
        failed=$((failed + 1)); echo "FAIL: desktop shortcut to $1"; cat "$t"/home/Desktop/*
    fi
}
install members
install shop # FileMode.Create: a new install overwrites the earlier shortcut
echo "$passed passed, $failed failed"
[ $failed = 0 ]
