#!/usr/bin/env bash
# Builds the program, then runs it under mono as its users do, with HOME a fresh folder and no standard input.
set -u
cd "$(dirname "$0")/.."
dotnet build -nologo -v q || exit 1
exe=$PWD/bin/Debug/net48/Civil3DCleaner.exe
passed=0
failed=0
check()
{
    if eval "$2"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
}

unset XDG_CONFIG_HOME
top=$(mktemp -d)
trap 'rm -rf "$top"' EXIT
export HOME=$top/home
mkdir "$HOME"
local_path="$HOME\\Local\\Autodesk\\C3D 2020"
roaming_path="$HOME\\Roaming\\Autodesk\\C3D 2020"
key=$HOME/.mono/registry/CurrentUser/software/autodesk/autocad/r23.1
mkdir -p "$local_path/enu" "$roaming_path" "$key/acad-3000:409/profiles" "$key/acad-3001:409"
touch "$local_path/enu/settings.xml" "$roaming_path/acad.cuix"
for leaf in "$key/acad-3000:409/profiles" "$key/acad-3001:409"; do echo '<values></values>' > "$leaf/values.xml"; done

mono "$exe" < /dev/null > /dev/null
check "delete the user data folders" '[ ! -e "$local_path" ] && [ ! -e "$roaming_path" ]'
check "delete the settings key, keep its sibling" '[ ! -e "$key/acad-3000:409" ] && [ -e "$key/acad-3001:409/values.xml" ]'

rm -r "$HOME/.mono"
output=$(mono "$exe" < /dev/null)
status=$?
check "missing folders and key: errors printed, run goes on" '[ $status = 0 ] && [[ $output == *"$local_path"* && $output == *"$roaming_path"* ]]'

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
