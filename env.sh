# Shared by start.sh and test.sh: installs what is missing, builds, lays out a run folder with the
# stand-ins of stubs/ (Steam, RedM) and starts the backend and Discord stand-ins.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)

install_missing() {
    if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v xauth >/dev/null \
        || [ ! -f /usr/lib/mono/4.5/System.Windows.Forms.dll ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel libmono-system-windows-forms4.0-cil xvfb xauth >/dev/null
    fi
}

# A Steam install (steam.exe, its login data, the registry value that Steam writes), RDR2 in Steam's
# library and RedM in its usual folder, all under the run folder $1, which the launcher gets as HOME.
lay_out() {
    local run=$1 steam=$1/Steam redm=$1/.local/share/RedM
    mkdir -p "$run/xdg" "$steam/config" "$steam/steamapps/common/Red Dead Redemption 2" "$redm/RedM.app" \
        "$run/.mono/registry/CurrentUser/software/valve/steam"
    chmod 700 "$run/xdg"
    gcc -o "$steam/steam.exe" "$ROOT/stubs/steam.c"
    touch "$steam/steamapps/common/Red Dead Redemption 2/RDR2.exe"
    printf '"users"\n{\n\t"76561198000000001"\n\t{\n\t\t"AccountName"\t\t"oyuncu"\n\t\t"MostRecent"\t\t"1"\n\t}\n}\n' > "$steam/config/loginusers.vdf"
    printf '<values>\n<value name="SteamPath"\ntype="string">%s</value>\n</values>\n' "$steam" \
        > "$run/.mono/registry/CurrentUser/software/valve/steam/values.xml"
    cp "$ROOT/stubs/RedM.exe" "$redm/"
    [ -f "$redm/RedM.app/CitizenFX.ini" ] || printf '[Game]\nSavedBuildNumber=1311\nUpdateChannel=beta\nLanguage=tr\n' > "$redm/RedM.app/CitizenFX.ini"
}

# Points ipapi at the backend stand-in. Mono's PictureBox holds its connection until the UI thread
# takes the image, and every request here goes through the one proxy: allow more than 2 connections.
configure() {
    sed -i 's|<value>https://api.ipify.org/?format=text</value>|<value>http://127.0.0.1:18080/ip</value>|' "$1"
    grep -q connectionManagement "$1" || sed -i 's|</configuration>|<system.net><connectionManagement><add address="*" maxconnection="16" /></connectionManagement></system.net></configuration>|' "$1"
}

# The backend and Discord stand-ins, stopped when the calling script exits.
start_standins() {
    local run=$1
    export XDG_RUNTIME_DIR=$run/xdg http_proxy=http://127.0.0.1:18080 MONO_IOMAP=all
    python3 "$ROOT/stubs/backend.py" > "$run/backend.log" 2>&1 &
    STANDINS=$!
    python3 "$ROOT/stubs/discord.py" > "$run/discord.log" 2>&1 &
    STANDINS="$STANDINS $!"
    trap 'kill $STANDINS 2>/dev/null; pkill -f "$run/Steam/steam.exe"' EXIT
    for _ in $(seq 50); do
        [ -S "$XDG_RUNTIME_DIR/discord-ipc-0" ] && curl -s --noproxy '*' http://127.0.0.1:18080/ip >/dev/null && return
        sleep 0.1
    done
}
