#!/usr/bin/env python3
"""Stands in for the instrument (one analog input, 8 logic lines) behind its USB serial port.

Runs on one end of a pseudo-terminal pair (start.sh makes it with socat); the program opens
the other end. It reads the frames mso19multi writes ('@LDS~', register writes as
BufTransUpper/BufTransLower byte pairs, '~') and answers as mso19multi reads:
  register 2 (status query, CheckTriggerStatus): one byte; low nibble 1 = idle (0x21, what
      OpenSerialPort accepts), 6 = capture ready (after ArmMSO, what ReadSerial reads as
      triggered); bit 0x40 is the EEPROM's data-out line (read by SPI_Read_Gut82).
  register 1 (buffer read, ReadBuffer): 4096 bytes = 1024 records of 4 bytes: a sine on the
      analog input (512 +/- 200 counts, period 100 samples) and a count on the logic lines
      (one step every 8 samples).
  register 14 (control): bit 0x02 arms (ArmMSO), bit 0x01 alone resets (ResetFSM).
  register 6 (SPI lines: 0x01 clock, 0x02 data in, selects 0x20 and 0x10): on select 0x20 a
      128-byte EEPROM with read 0x03 and write 0x02 (SPI_Read_Buf_Page, SPI_Write_Buf), kept
      in a file so it survives a restart, blank (zeros) until written; on select 0x10 the
      offset DAC (SPI_Out_DAC), whose channel 1 value shifts the analog samples.
Registers 0-8 written while register 15 has bit 0 or 1 set (pattern and trigger-word banks)
and all other registers are taken without an answer.

Usage: unit.py PTY [EEPROM_FILE]   (EEPROM_FILE defaults to eeprom.bin beside this file)
"""
import math
import os
import random
import sys
import tty

port = sys.argv[1]
eeprom_file = sys.argv[2] if len(sys.argv) > 2 else os.path.join(
    os.path.dirname(os.path.abspath(__file__)), "eeprom.bin")

eeprom = bytearray(128)
if os.path.exists(eeprom_file):
    with open(eeprom_file, "rb") as f:
        eeprom[:] = f.read(128).ljust(128, b"\0")


def save_eeprom():
    with open(eeprom_file + ".tmp", "wb") as f:
        f.write(eeprom)
    os.replace(eeprom_file + ".tmp", eeprom_file)


def sample_block():
    # Record layout as ReadSerial decodes it: byte 0 + bits 0-1 of byte 1 = analog input
    # (10 bits), bits 2-7 of byte 1 + bits 0-3 of byte 2 = second analog field (10 bits),
    # bits 4-7 of byte 2 + bits 0-3 of byte 3 = the 8 logic lines. The sine (period 100
    # samples) starts at a random point between two samples, as a signal not locked to the
    # sample clock does; repetitive sampling (RIS) relies on that.
    # The offset DAC shifts the input by OFFSET_STEP counts per DAC count from OFFSET_CENTRE.
    out = bytearray()
    phase = random.random()
    shift = OFFSET_STEP * (offset_dac - OFFSET_CENTRE)
    for i in range(1024):
        a1 = int(round(512 + shift + 200 * math.sin(2 * math.pi * (i + phase) / 100)))
        a1 = min(max(a1, 0), 1023)
        a2 = 512
        la = (i >> 3) & 0xff
        out += bytes((a1 & 0xff,
                      ((a1 >> 8) & 0x03) | ((a2 & 0x3f) << 2),
                      ((a2 >> 6) & 0x0f) | ((la & 0x0f) << 4),
                      (la >> 4) & 0x0f))
    return bytes(out)


fd = os.open(port, os.O_RDWR | os.O_NOCTTY)
tty.setraw(fd)

armed = False
bank = 0          # register 15 bits 0-1
lines = 0         # last register 6 value
spi_bits = 0      # bits shifted in of the current byte
spi_byte = 0
spi_cmd = []      # bytes received since select
spi_out = 0       # data-out line
spi_addr = 0
# Channel 1 offset DAC (0..4095), set through register 6 with select 0x10 (SPI_Out_DAC).
# The program's calibration defaults put the centre near 2080 (OffsetCenterVal) and make one
# DAC count 0.3 ADC counts (OffsetVBit / vbit: 0.145 / 0.482, 1.45 / 4.83).
OFFSET_CENTRE = 2080
OFFSET_STEP = 0.3
offset_dac = OFFSET_CENTRE
dac_bits = 0
dac_word = 0


def spi(val, old):
    global spi_bits, spi_byte, spi_cmd, spi_out, spi_addr
    if not val & 0x20:
        if old & 0x20 and len(spi_cmd) > 2 and spi_cmd[0] == 0x02:
            save_eeprom()
        spi_cmd, spi_bits, spi_byte, spi_out = [], 0, 0, 0
        return
    if not old & 0x20 or not (val & 0x01 and not old & 0x01):
        return
    # rising clock edge while selected
    if len(spi_cmd) >= 2 and spi_cmd[0] == 0x03:
        spi_out = (eeprom[spi_addr] >> (7 - spi_bits)) & 1
        spi_bits += 1
        if spi_bits == 8:
            spi_bits = 0
            spi_addr = (spi_addr + 1) & 0x7f
        return
    spi_byte = ((spi_byte << 1) | ((val >> 1) & 1)) & 0xff
    spi_bits += 1
    if spi_bits < 8:
        return
    spi_bits = 0
    spi_cmd.append(spi_byte)
    if len(spi_cmd) == 2:
        spi_addr = spi_byte & 0x7f
    elif len(spi_cmd) > 2 and spi_cmd[0] == 0x02:
        eeprom[spi_addr] = spi_byte
        spi_addr = (spi_addr + 1) & 0x7f


def dac(val, old):
    # 16 bits, MSB first, taken on the rising clock edge; flag 0x8000 = channel 1.
    global dac_bits, dac_word, offset_dac
    if not val & 0x10:
        if old & 0x10 and dac_bits == 16 and dac_word & 0x8000:
            offset_dac = dac_word & 0x0fff
        dac_bits, dac_word = 0, 0
    elif old & 0x10 and val & 0x01 and not old & 0x01:
        dac_word = ((dac_word << 1) | ((val >> 1) & 1)) & 0xffff
        dac_bits += 1


def write(reg, val):
    global armed, bank, lines
    if reg == 15:
        bank = val & 0x03
    elif reg <= 8 and bank:
        pass
    elif reg == 2:
        status = 0x26 if armed else 0x21
        os.write(fd, bytes((status | (0x40 if spi_out else 0),)))
    elif reg == 1:
        armed = False
        os.write(fd, sample_block())
    elif reg == 14:
        if val & 0x02:
            armed = True
        elif val & 0x01:
            armed = False
    elif reg == 6:
        spi(val, lines)
        dac(val, lines)
        lines = val


buf = b""
while True:
    data = os.read(fd, 4096)
    if not data:
        break
    buf += data
    while True:
        start = buf.find(b"@LDS~")
        if start < 0:
            buf = buf[-4:]
            break
        end = buf.find(b"~", start + 5)
        if end < 0:
            buf = buf[start:]
            break
        body = buf[start + 5:end]
        buf = buf[end + 1:]
        for k in range(0, len(body) - 1, 2):
            up, lo = body[k], body[k + 1]
            write(up & 0x0f, ((up >> 4) & 0x03) << 6 | (lo & 0x3f))
