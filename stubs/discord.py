#!/usr/bin/env python3
"""Stand-in for the Discord desktop client's local RPC socket ($XDG_RUNTIME_DIR/discord-ipc-0).
Frames are int32 opcode + int32 length + JSON. The handshake gets a READY dispatch with the
signed-in user below; each command is answered by its nonce; a ping gets a pong."""
import json, os, socket, struct, threading

USER = {"id": "112233445566778899", "username": "oyuncu", "discriminator": "0", "global_name": "Oyuncu", "avatar": None}
CONFIG = {"cdn_host": "cdn.discordapp.com", "api_endpoint": "//discord.com/api", "environment": "production"}


def send(conn, op, payload):
    data = json.dumps(payload).encode()
    conn.sendall(struct.pack("<ii", op, len(data)) + data)


def serve(conn):
    with conn:
        while True:
            head = conn.recv(8, socket.MSG_WAITALL)
            if len(head) < 8:
                return
            op, length = struct.unpack("<ii", head)
            msg = json.loads(conn.recv(length, socket.MSG_WAITALL) or b"{}")
            if op == 0:
                print("handshake", msg.get("client_id"), flush=True)
                send(conn, 1, {"cmd": "DISPATCH", "evt": "READY", "data": {"v": 1, "config": CONFIG, "user": USER}})
            elif op == 1:
                send(conn, 1, {"cmd": msg.get("cmd"), "evt": None, "nonce": msg.get("nonce"), "data": (msg.get("args") or {}).get("activity")})
            elif op == 3:
                send(conn, 4, msg)
            else:
                return


if __name__ == "__main__":
    path = os.path.join(os.environ.get("XDG_RUNTIME_DIR", "/tmp"), "discord-ipc-0")
    if os.path.exists(path):
        os.unlink(path)
    server = socket.socket(socket.AF_UNIX)
    server.bind(path)
    server.listen()
    while True:
        threading.Thread(target=serve, args=(server.accept()[0],), daemon=True).start()
